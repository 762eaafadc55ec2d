/*
 * Member-less PropertyAttribute; the multi-platform save slots carry it as [ReadOnly].
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute { }

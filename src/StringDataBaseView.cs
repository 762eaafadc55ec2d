/*
 * Adds no members to GoogleDataBaseDicString, and GoogleDataManager gets it as a component.
 */
using UnityEngine;

public class StringDataBaseView : GoogleDataBaseDicString
{
}

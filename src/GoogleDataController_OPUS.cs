/*
 * Adds no members, so it behaves exactly like GoogleDataController.
 */
using UnityEngine;

public class GoogleDataController_OPUS : GoogleDataController
{

}

/*
 * A marker behaviour: KTPlayer moves the enabled ones to itself when it calls for help.
 */
using UnityEngine;

public class FamilyMember : MonoBehaviour
{
}

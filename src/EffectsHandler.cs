/*
 * A MonoBehaviour named EffectsHandler that declares no members of its own.
 */
using UnityEngine;

public class EffectsHandler : MonoBehaviour
{
}

/*
 * An empty component; the game scene adds one as its HUD arrow.
 */
using UnityEngine;

public class BackAndForth : MonoBehaviour
{
}

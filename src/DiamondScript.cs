/*
 * Keeps one static count, shared by all instances and kept across scene loads.
 */
using UnityEngine;

public class DiamondScript : MonoBehaviour
{
  public static int count;
}

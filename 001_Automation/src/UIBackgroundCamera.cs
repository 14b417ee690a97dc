/*
 * Derives from Manager with itself as type argument and adds no members.
 */
using UnityEngine;

public class UIBackgroundCamera : Manager<UIBackgroundCamera> {
}

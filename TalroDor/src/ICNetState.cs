/*
 * Names three network connectivity states as fixed integers from zero to two.
 */
using UnityEngine;


public enum ICNetState
{
    wsNone = 0,
    wsWIFI = 1,
    wsMobile = 2,
}

/*
 * Gesture kinds, each a distinct power of two so they can be OR-combined.
 */
using UnityEngine;

public enum GestureType
{
    Swipe = 1,
    DoubleSwipe = 2,
    TrippleSwipe = 4,
    Pinch = 8,
    Tap = 16
}

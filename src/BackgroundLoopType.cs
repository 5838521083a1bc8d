/*
 * Serializable enum choosing the background loop axis, with explicit fixed values.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public enum BackgroundLoopType
{
    HORIZONTAL = 0,
    VERTICAL = 1,
}

/*
 * Serializable colour settings, defaulting to a green path, a gray inactive path, a white frustum
 * and yellow handles.
 */
using System;
using UnityEngine;

[Serializable]
public class CPC_Visual
{
    public Color pathColor = Color.green;

    public Color inactivePathColor = Color.gray;

    public Color frustrumColor = Color.white;

    public Color handleColor = Color.yellow;
}

/*
 * Defines the mirror's axis, dimension and mode choices; InspectorName gives the axes readable
 * Inspector labels.
 */
using UnityEngine;

public enum MirrorAxis
{
    [InspectorName("X-axis")] X,
    [InspectorName("Y-axis")] Y,
    [InspectorName("Z-axis")] Z
}
public enum MirrorDimension
{
    Reality,
    Mirror
}
public enum MirrorMode
{
    Original,
    Copy
}

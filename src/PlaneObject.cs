/*
 * Serializable record of a saved plane: its level, whether it is flying, and its parking index.
 */
using System;

[Serializable]
public class PlaneObject
{
    public int level;
    public bool flying;
    public int parkingIndex;
}

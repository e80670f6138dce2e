/*
 * Serializable record of a saved gift box: its plane level and its parking index.
 */
using System;

[Serializable]
public class BoxObject
{
    public int planeLevel;
    public int parkingIndex;
}

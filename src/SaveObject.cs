/*
 * Serializable save of all planes and gift boxes; both lists start empty.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SaveObject
{
    public List<PlaneObject> listPlanes = new List<PlaneObject>();
    public List<BoxObject> listBoxes = new List<BoxObject>();
}

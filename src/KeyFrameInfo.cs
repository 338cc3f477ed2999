/*
 * Plain data holders with no behaviour: four points describing an area, per-hero state with a list
 * of target positions and an index into it, and a bird object with one target position.
 */
using System.Collections.Generic;
using UnityEngine;

public class AreaInfo
{
    public Vector3 a1;

    public Vector3 a2;

    public Vector3 a3;

    public Vector3 a4;
}

public class HeroInfo
{
    public int heroType;

    public GameObject heroOb;

    public string modelname;

    public float radius;

    /// <summary>
    /// Created empty for each HeroInfo, so callers can add positions without a null check.
    /// </summary>
    public List<Vector3> targetPosList = new List<Vector3>();

    public int pathIndex;

    public float stopTime;

    public float forceTime;

    public bool bActive = true;

    public HighlightingSystem.Highlighter hl;
}

public class BirdInfo
{
    public GameObject birdOb;

    public Vector3 targetPos;

    public bool bPlayAni;
}

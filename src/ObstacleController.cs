/*
 * Holds a list of spawn point objects set in the inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class ObstacleController : MonoBehaviour
{
    public List<GameObject> spawnPoints;
}

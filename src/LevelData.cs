/*
 * Plain record of a level's id, time limit and hint text, filled in by GameCtrl.
 */
using UnityEngine;

public class LevelData
{
    public int id;
    public float time;

    public string tip;

    public LevelData()
    {

    }
}

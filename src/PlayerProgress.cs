/*
 * Holds a player's scores, game count, bonus counters and volume settings as serializable integer
 * fields.
 */
using UnityEngine;

[System.Serializable]

public class PlayerProgress
{
    public int actualScore;
    public int bestScore;
    public int games;

    public int bonusX2;
    public int bonusX3;
    public int bonusX4;
    public int bonusX5;
    public int bonusX6;

    public int musicVolume;
    public int fxVolume;
}

/*
 * Only public fields and no logic, marked [Serializable] so that field-based serializers can write
 * and read it whole; a fresh instance holds zeros and false throughout.
 */
using System;

/// <summary>
/// The progress GameController saves and loads.
/// </summary>
[Serializable]
public class PlayerData
{
    public int level;
    public int charges;
    public bool watchedVidTwo;
    public bool watchedVidThree;
    public bool watchedVidFour;
    public bool watchedVidFive;
    public bool watchedVidSix;
    public float scoreOne;
    public float scoreTwo;
    public float scoreThree;
    public float scoreFour;
    public float scoreFive;
    public float scoreSix;
    public float scoreSeven;
    public float scoreEight;
    public float scoreNine;
    public float scoreTen;
    public int camSpeed;
}

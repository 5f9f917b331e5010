/*
 * Enumerations of the game modes and the four battlefield types.
 */
using UnityEngine;


public enum GameMode {
    Tutorial,
    Missions,
    Battlefield,
    Multiplayer
}

public enum BattleFieldType {
    One,
    Two,
    Three,
    Four
}

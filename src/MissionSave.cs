/*
 * Serializable record that stores whether one mission is unlocked.
 */
using System;

[Serializable]
public class MissionSave
{
    public bool unlock;
}

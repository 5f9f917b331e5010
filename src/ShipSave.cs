/*
 * Serializable save record of one ship, its upgrade progress and unlock flag.
 */
using System;

[Serializable]
public class ShipSave
{
    public ShipProps ship;
    public UpgradeProgress[] upgradeProgress;
    public bool unlock;
}

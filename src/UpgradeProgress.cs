using System;

[Serializable]
public class UpgradeProgress
{
}

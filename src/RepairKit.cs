using System;

[Serializable]
public class RepairKit
{
}

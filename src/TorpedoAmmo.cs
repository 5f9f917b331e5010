using System;

[Serializable]
public class TorpedoAmmo
{
}

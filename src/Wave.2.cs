using UnityEngine;

/// <summary>
/// The Signle spelling is part of these member names, and every reference must use it.
/// </summary>
public enum WaveType
{
    Signle_Horizontal,
    Signle_Up,
    Signle_Down,

    Long,    
    Cave
}

public enum BlockType{
    H,
    Up,
    Down,
    Long,
}

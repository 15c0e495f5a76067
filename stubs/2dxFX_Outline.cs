// Stand-in for the 2DxFX sprite outline effect: the tile puzzles only switch its enabled flag.
using UnityEngine;

public class _2dxFX_Outline : Behaviour
{
}

/*
 * Layer numbers named Shell and Move, set to 8 and 9.
 */
using UnityEngine;

public class Layer 
{
    public static int Shell = 8;
    public static int Move = 9;
}

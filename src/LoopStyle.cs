/*
 * Playback modes: play once, loop, or ping-pong back and forth.
 */
using UnityEngine;

public enum LoopStyle
{

    Once,

    Loop,

    PingPong,
};

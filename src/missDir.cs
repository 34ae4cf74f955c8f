/*
 * Miss direction: right (zero) or left (one).
 */
using UnityEngine;

public enum missDir { right, left }

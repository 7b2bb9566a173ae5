/*
 * Names three adjustable settings, explicitly numbered 0 to 2.
 */
using UnityEngine;


public enum AyarTipi { Audio = 0, Music = 1, Sensitivity = 2 }

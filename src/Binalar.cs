/*
 * Declares Binalar, numbered None 0 to Dondurucu 6, and Kaynak, with Altin 0 and Kristal 1.
 */
using UnityEngine;


public enum Binalar { None = 0, Kale = 1, Balon = 2, Okcu = 3, Havan = 4, Isinlama = 5, Dondurucu = 6 }
public enum Kaynak {Altin=0,Kristal=1}

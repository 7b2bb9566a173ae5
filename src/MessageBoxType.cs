/*
 * Lists message box layouts numbered 0 to 5, from None to Wait.
 */
using UnityEngine;

public enum MessageBoxType { None = 0, OkCancel = 1, YesNo = 2, OnlyOk = 3, OnlyCancel = 4, Wait = 5 }

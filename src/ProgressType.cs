/*
 * Names two progress fill directions, fill-in as 0 and fill-out as 1.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ProgressType
{
    FILLIN = 0,
    FILLOUT = 1
}

/*
 * One task's record: name, seven day flags, tracking type with its two, two or three values, and
 * completions.
 */
using System;

[Serializable]
public class taskData{
    public string taskName;
    public bool[] days = new bool[7];
    public int trackTypes;
    public string[] repsValues = new string[2];
    public string[] distanceValues = new string[2];
    public string[] durationValues = new string[3];
    public int timesCompleted;
}

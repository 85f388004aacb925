/*
 * Wraps the task list in an object, which JsonUtility needs as its root.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class saveItem {
    public List<taskData> data;
}

/*
 * Base for ScriptableObject configs built from rows of string cells; resetData holds isCreate true
 * only while the subclass's reset runs.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractConfig : ScriptableObject
{
    private bool isCreate = true;
    public void resetData(List<List<string>> data)
    {
        isCreate = true;
        reset(data);
        isCreate = false;
    }
    public abstract void reset(List<List<string>> data);
    public abstract void generalList();
    public abstract void initDict();
}

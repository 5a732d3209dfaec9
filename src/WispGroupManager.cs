/*
 * WispGroupManager creates wisp groups under two UI regions from presets. It wires each group's
 * WispAddHandler so that groups in region 1 spawn WispOne and groups in region 2 spawn WispTwo.
 * When saving, it stores no strings of its own, only the WispGroup of each child of each region.
 * When restoring, it clears both regions and rebuilds one group per saved record.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using CoreEngine.SaveManager;

using SampleCoder = CoreEngine.SaveManager.SampleCoder;

public class WispGroupManager : PreservableObject
{
    public Transform wispRegion1;
    public Transform wispRegion2;

    [Header("Presets")] 
    public WispGroup wispGroup1Preset;
    public WispGroup wispGroup2Preset;
    public WispOne wispOnePreset;
    public WispTwo wispTwoPreset;

    private AbstractWisp AddWispOneToGroup(WispGroup group)
    {
        // The wisp is placed 120 units above the group's origin in the group's frame and then
        // moved under wispCircle. Assigning Transform.parent keeps the world position, so the wisp
        // stays at that spot while belonging to the circle.
        Transform newWisp = Object.Instantiate(wispOnePreset.gameObject, group.transform).transform;
        newWisp.localPosition = new Vector3(0f, 120f, 0f);
        newWisp.localRotation = Quaternion.identity;
        newWisp.parent = group.wispCircle;
        return newWisp.GetComponent<WispOne>();
    }

    private AbstractWisp AddWispTwoToGroup(WispGroup group)
    {
        Transform newWisp = Object.Instantiate(wispTwoPreset.gameObject, group.transform).transform;
        newWisp.localPosition = new Vector3(0f, 120f, 0f);
        newWisp.localRotation = Quaternion.identity;
        newWisp.parent = group.wispCircle;
        return newWisp.GetComponent<WispTwo>();
    }

    /// <summary>
    /// Does the same as NewGroup1 but discards the group, for use as a UI button callback.
    /// </summary>
    public void OnClickAddGroup1()
    {
        var newGroup = Object.Instantiate(this.wispGroup1Preset.gameObject, this.wispRegion1).GetComponent<WispGroup>();
        newGroup.WispAddHandler += AddWispOneToGroup;
    }

    public void OnClickAddGroup2()
    {
        var newGroup = Object.Instantiate(this.wispGroup2Preset.gameObject, this.wispRegion2).GetComponent<WispGroup>();
        newGroup.WispAddHandler += AddWispTwoToGroup;
    }

    private WispGroup NewGroup1()
    {
        var newGroup = Object.Instantiate(this.wispGroup1Preset.gameObject, this.wispRegion1).GetComponent<WispGroup>();
        newGroup.WispAddHandler += AddWispOneToGroup;
        return newGroup;
    }

    private WispGroup NewGroup2()
    {
        var newGroup = Object.Instantiate(this.wispGroup2Preset.gameObject, this.wispRegion2).GetComponent<WispGroup>();
        newGroup.WispAddHandler += AddWispTwoToGroup;
        return newGroup;
    }

    protected override string[] PreservedStrings()
    {
        // Null becomes an empty strings section in TemplateEncode.
        return null;
    }

    protected override List<PreservableObject>[] PreservedSubjects()
    {
        // Direct children are enumerated in sibling order, which fixes the order of record indices
        // in each list.
        List<PreservableObject> list1 = wispRegion1
            .Cast<Transform>().Select<Transform, PreservableObject>(w => w.GetComponent<WispGroup>()).ToList();
        List<PreservableObject> list2 = wispRegion2
            .Cast<Transform>().Select<Transform, PreservableObject>(w => w.GetComponent<WispGroup>()).ToList();
        return new List<PreservableObject>[] {list1, list2};
    }

    protected override void RestoreStrings(string[] stored)
    {
        
    }

    protected override void RestoreSubjects(List<int>[] records)
    {
        // Object.Destroy is deferred to the end of the frame, so the old groups still exist while
        // the new ones are created below.
        foreach(var child in wispRegion1.Cast<Transform>())
            Object.Destroy(child.gameObject);
        foreach(var child in wispRegion2.Cast<Transform>())
            Object.Destroy(child.gameObject);
        
        // records[0] and records[1] match list1 and list2 from PreservedSubjects. Each saved id
        // creates one fresh group of the matching kind, and SampleSaveManager.LoadSubject fills
        // that group.
        records[0].ForEach(id => SampleSaveManager.LoadSubject(id, NewGroup1()));
        records[1].ForEach(id => SampleSaveManager.LoadSubject(id, NewGroup2()));
    }
}

/*
 * Spins a circle steadily and tracks wisps that a WispAddHandler subscriber creates, initializing
 * each one. Saving stores the circle's local angles as a string and the wisps as subjects.
 * Restoring destroys the current wisps, then creates one fresh wisp per stored id and loads its
 * data into it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using CoreEngine.SaveManager;


public class WispGroup : PreservableObject{

    const float RotateSpeed = 20;

    public Transform wispCircle;

    public delegate AbstractWisp CorrectWisp(WispGroup thisGroup);
    /// <summary>
    /// Needs a subscriber before any wisp is added; the wisp it returns is initialized and tracked.
    /// </summary>
    public event CorrectWisp WispAddHandler;

    List<AbstractWisp> myWisps;

    private void Awake(){
        myWisps = new List<AbstractWisp>();
    }

    // Update is called once per frame
    void Update () {
        wispCircle.Rotate(Vector3.forward, RotateSpeed * Time.deltaTime);
    }

    public void OnClickAddWisp() {
        AbstractWisp wisp = WispAddHandler(this);
        wisp.InitWisp();
        myWisps.Add(wisp);
    }

    AbstractWisp NewWisp() {
        AbstractWisp wisp = WispAddHandler(this);
        wisp.InitWisp();
        myWisps.Add(wisp);
        return wisp;
    }

    protected override string[] PreservedStrings() {
        // Slot 0 holds the circle's angles; RestoreStrings reads the same slot.
        return new string[] { SampleCoder.Convert.VecToString(wispCircle.localEulerAngles) };
    }

    protected override List<PreservableObject>[] PreservedSubjects() {
        return new List<PreservableObject>[] { myWisps.Select<AbstractWisp, PreservableObject>(w => w).ToList() };
    }

    protected override void RestoreStrings(string[] stored) {
        wispCircle.localEulerAngles = SampleCoder.Convert.StringToVec(stored[0]);
    }

    protected override void RestoreSubjects(List<int>[] records) {
        foreach (AbstractWisp wisp in myWisps)
            Destroy(wisp.gameObject);
        myWisps = new List<AbstractWisp>();
        foreach (int id in records[0]) {
            SampleSaveManager.LoadSubject(id, NewWisp());
        }
    }
}

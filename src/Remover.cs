/*
 * Editor tools, run from Odin inspector buttons, that act on every Rigidbody, Joint and Collider
 * on this object and its descendants. They can strip these components, count them, or switch a
 * ragdoll between frozen and simulated. Turning the ragdoll on also detaches vel and throws it
 * with random impulses.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Unity.Linq;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine.SceneManagement;

public class Remover : MonoBehaviour {
    //Убиение лишнего

    [Button("Убей все лишнее с меня", Sirenix.OdinInspector.ButtonSizes.Medium)]
    public void RemoveLishnee()
    {
        var r = gameObject.DescendantsAndSelf().OfComponent<Rigidbody>().ToList();
        var t = gameObject.DescendantsAndSelf().OfComponent<Joint>().ToList();
        var c = gameObject.DescendantsAndSelf().OfComponent<Collider>().ToList();

        // Joints are removed first because Unity's Joint requires a Rigidbody on the same object,
        // so Unity refuses to remove that Rigidbody while a joint still needs it.
        while(t.Count > 0)
        {
            var m = t.FirstOrDefault();
            t.Remove(m);
            // DestroyImmediate removes the component at once, and the true argument lets it act on
            // assets as well.
            DestroyImmediate(m, true);
        }

        while (c.Count > 0)
        {
            var m = c.FirstOrDefault();
            c.Remove(m);
            DestroyImmediate(m, true);
        }

        while (r.Count > 0)
        {
            var m = r.FirstOrDefault();
            r.Remove(m);
            DestroyImmediate(m, true);
        }
    }

    [Button("Проверка наличия", Sirenix.OdinInspector.ButtonSizes.Medium)]
    public void Check()
    {
        List<Rigidbody> r = gameObject.DescendantsAndSelf().OfComponent<Rigidbody>().ToList();
        List<Joint> t = gameObject.DescendantsAndSelf().OfComponent<Joint>().ToList();
        List<Collider> c = gameObject.DescendantsAndSelf().OfComponent<Collider>().ToList();
        Debug.Log("Rigidbody:" + r.Count);
        Debug.Log("Joint:" + t.Count);
        Debug.Log("Collider:" + c.Count);
    }

    [Button(Sirenix.OdinInspector.ButtonSizes.Medium)]
    public void RaggdollOff()
    {
        List<Rigidbody> r = gameObject.DescendantsAndSelf().OfComponent<Rigidbody>().ToList();
        List<CharacterJoint> t = gameObject.DescendantsAndSelf().OfComponent<CharacterJoint>().ToList();
        List<Collider> c = gameObject.DescendantsAndSelf().OfComponent<Collider>().ToList();

        // Kinematic bodies ignore forces and trigger colliders make no solid contacts, so the
        // ragdoll keeps its pose.
        r.ForEach(x => {
            x.isKinematic = true;
        });

        c.ForEach(x => {
            x.isTrigger = true;
        });
    }

    [Button(Sirenix.OdinInspector.ButtonSizes.Medium)]
    public void RaggdollOn()
    {
        List<Rigidbody> r = gameObject.DescendantsAndSelf().OfComponent<Rigidbody>().ToList();
        List<CharacterJoint> t = gameObject.DescendantsAndSelf().OfComponent<CharacterJoint>().ToList();
        List<Collider> c = gameObject.DescendantsAndSelf().OfComponent<Collider>().ToList();



        r.ForEach(x => {
            x.isKinematic = false;
        });

        c.ForEach(x => {
            x.isTrigger = false;
        });

        // The parent is read and deactivated before SetParent(null) runs, because after that call
        // vel no longer has that parent.
        vel.transform.parent.gameObject.SetActive(false);
        vel.transform.SetParent(null);
        vel.SetActive(true);
        Rigidbody velControll = vel.GetComponent<Rigidbody>();

        // Integer Random.Range leaves out its maximum, so the torque impulse is 1500 to 4999 and
        // the push is 500 to 2999, both along world forward.
        velControll.AddTorque(Vector3.forward * UnityEngine.Random.Range(1500, 5000), ForceMode.Impulse);
        velControll.AddForce(Vector3.forward * UnityEngine.Random.Range(500, 3000), ForceMode.Impulse);

    }

    public void DeleteVel()
    {
        Destroy(vel);
    }


    public GameObject vel;
}

/*
 * Non-generic comparer ordering boxed RaycastHit values by ascending distance; any non-RaycastHit
 * argument compares as equal.
 */
using UnityEngine;
using System.Collections;


[System.Serializable] public class RaycastSorter : IComparer
{
    public RaycastSorter(){}

    virtual public int Compare(object a, object b)
    {
        if (!(a is RaycastHit) || !(b is RaycastHit)) {
            return 0;
        }
        RaycastHit hA = (RaycastHit)a;
        RaycastHit hB = (RaycastHit)b;


        return hA.distance.CompareTo(hB.distance);
    }
}

/*
 * Declares the public sun and shadow objects of LookAt, which are set from outside before its
 * first frame.
 */
using UnityEngine;

public partial class LookAt
{
    public GameObject sunObject;
    public GameObject shadowObject;
}

/*
 * An empty serializable Unity component with only a parameterless constructor.
 */
using System;
using UnityEngine;

[System.Serializable]
public class IAPDataiOS : MonoBehaviour
{
    public IAPDataiOS() {}
}

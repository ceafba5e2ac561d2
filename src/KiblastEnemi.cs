/*
 * An empty component that declares no fields or behaviour of its own.
 */
using UnityEngine;
using System;
using UnityStandardAssets.CrossPlatformInput;

[Serializable]
public class KiblastEnemi : MonoBehaviour {
}

/*
 * An empty component: no fields, no methods, no per-frame work.
 */
using UnityEngine;

public class ParticlePool : MonoBehaviour {
}

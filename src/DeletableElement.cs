/*
 * Marker component used by DeleteController: a hit object carrying it, or having an ancestor that
 * carries it, is removed with the Delete key.
 */
using UnityEngine;

public class DeletableElement : MonoBehaviour {
}

/*
 * Asset holding a single Vector3; CreateAssetMenu lets it be made from the editor's Create menu.
 */
using UnityEngine;

[CreateAssetMenu]
public class VectorValue : ScriptableObject
{
    public Vector3 initialValue;
}

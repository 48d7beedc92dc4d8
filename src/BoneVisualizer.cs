/*
 * Draws each bone as a debug line every physics step, reading Bones and the other arrays in
 * parallel by index, so each array needs at least as many entries as Bones.
 */
using UnityEngine;

[System.Serializable]
public class BoneVisualizer : MonoBehaviour {

    public Transform[] Bones;
    public float[] BoneLengths;
    public Color[] BoneColors;
    public Vector3[] BoneStartLocalOffsets;
    public Vector3[] BoneEndLocalOffsets;
    public int Counter = 0;
    public void FixedUpdate()
    {       
        while(Counter < Bones.Length){
            // The line runs from half the bone length above its center plus the start offset to
            // half below plus the end offset, in the bone's local axes; a length of 2 gives ends
            // one unit up and down.
            Debug.DrawLine( Bones[Counter].position + Bones[Counter].TransformDirection(Vector3.up*(BoneLengths[Counter]/2))+ Bones[Counter].TransformDirection(BoneStartLocalOffsets[Counter]), Bones[Counter].position + Bones[Counter].TransformDirection(Vector3.down*(BoneLengths[Counter]/2))+ Bones[Counter].TransformDirection(BoneEndLocalOffsets[Counter]),BoneColors[Counter]);
            Counter++;
        }
        if(Counter == Bones.Length)Counter = 0;     
    }
    public void Main()
    {
    }
}

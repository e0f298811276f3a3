/*
 * Waves a mesh's vertices along one axis. Start captures the original vertices once. Each Update
 * then writes a sine offset for each vertex into a separate array and assigns that array back to
 * the mesh. The offset's phase comes from Time.time times speed plus the sum of the vertex's
 * coordinates.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SinusCurveModifier : MonoBehaviour
{
		[NonSerialized]
        public static int AXIS_X;
		[NonSerialized]
        public static int AXIS_Y = 1;
		[NonSerialized]
        public static int AXIS_Z = 2;
        public float scale = 1f;
        public float speed = 1f;
        public int axis = AXIS_Z;

        private Vector3[] baseHeight;
		private Vector3[] currentVertices;
        public MeshFilter meshFilter;
        private Mesh mesh;
		private float timer;
		private int index;

        public virtual void Start()
        {
            // MeshFilter.mesh gives this filter its own mesh instance, so editing vertices does
            // not change the shared asset.
            this.mesh = meshFilter.mesh;
            // baseHeight is captured only while it is still unset, so the wave always starts from
            // the first vertices read.
            if (Boo.Lang.Runtime.RuntimeServices.op_Equality(baseHeight, null))
                baseHeight = mesh.vertices;
            this.currentVertices = new Vector3[baseHeight.Length];
        }
		
		

        void Update()
        {
			if(LoopHandler.gameInPause) return;
		
			float dt = Time.deltaTime;
			if (dt > 0.0625f)
				dt = 0.0625f;

	        timer += dt;
			
			// The loop starts at index, so any vertices before index keep the values written in an
			// earlier frame.
			for(int i=index; i<currentVertices.Length; i++) {
				Vector3 temp = baseHeight[i];
				// When timer reaches 0.06 s, this vertex gets double amplitude, index records it
				// and timer is zeroed, so the later vertices in the same pass use normal
				// amplitude.
				if (timer >= 0.06f) {
					index = i;
					timer = 0;
					if (axis == AXIS_X)
						temp.x = temp.x+Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z)*(scale*2);
					else if (axis == AXIS_Y)
						temp.y = temp.y+Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z)*(scale*2);
					else if (axis == AXIS_Z)
						temp.z = temp.z+Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z)*(scale*2);
				}
				else {
					if(axis == AXIS_X)
						temp.x = temp.x+Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z)*scale;
					else if(axis == AXIS_Y)
						temp.y = temp.y+Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z)*scale;
					else if(axis == AXIS_Z)
						temp.z = temp.z+Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z)*scale;
				}
				currentVertices[i] = temp;
			}
			if (index >= currentVertices.Length)
				index = 0;
			
			mesh.vertices = currentVertices;
        }
}

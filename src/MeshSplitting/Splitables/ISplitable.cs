/*
 * Lets an object be cut along a plane set by a transform.
 */
using UnityEngine; 

namespace MeshSplitting.Splitables
{
	public interface ISplitable
	{
		void Split(Transform splitTransform);
	}
}

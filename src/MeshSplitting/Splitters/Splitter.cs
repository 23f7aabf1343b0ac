/*
 * Trigger-based cutters: when a collider enters, the first ISplitable MonoBehaviour on it is told
 * to split along this object's transform. SplitterSingleCut destroys itself after one cut or once
 * 0.1 seconds have passed, whichever comes first.
 */
using UnityEngine; 
using MeshSplitting.SplitterMath; 
using MeshSplitting.Splitables; 

namespace MeshSplitting.Splitters 
{
	[AddComponentMenu("Mesh Splitting/Splitter")]
	[RequireComponent(typeof(Collider))]
	public class Splitter : MonoBehaviour 
	{
		#region Variables

		protected Transform _transform;

		#endregion

		#region Build-in methods

		protected virtual void Awake()
		{
			_transform = GetComponent<Transform>();
			// The collider is forced to be a trigger so that OnTriggerEnter fires instead of a
			// physical collision.
			GetComponent<Collider>().isTrigger = true;
		}

		void OnTriggerEnter(Collider other)
		{
			MonoBehaviour[] monoBehaviours = other.GetComponents<MonoBehaviour>();

			foreach (MonoBehaviour mb in monoBehaviours)
			{
				if(mb is ISplitable)
				{
					SplitObject(mb as ISplitable , other.gameObject);
					// break keeps each entering collider to one split, even if it has several
					// ISplitable components.
					break;
				}
			}
		}

		#endregion

		#region Splitting methods

		protected virtual void SplitObject(ISplitable splitable, GameObject go)
		{
			splitable.Split(_transform);
		}

		#endregion
	}

	[AddComponentMenu("Mesh Splitting/Splitter Single Cut")]
	public class SplitterSingleCut : Splitter 
	{
		private bool _hasCut;
		private float _time = 0.1f;

		protected override void SplitObject(ISplitable splitable, GameObject go)
		{
			splitable.Split(_transform);
			_hasCut = true;
		}

		protected virtual void Update()
		{
			// The countdown starts when the cutter is created, so an unused cutter removes itself
			// after about 0.1 seconds.
			_time -= Time.deltaTime;
			if(_hasCut || _time <= 0.0f)
				Destroy(gameObject);
		}
	}
}

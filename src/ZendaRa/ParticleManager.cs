using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa {

	[DisallowMultipleComponent]
	[AddComponentMenu("")]
	public class ParticleManager : MonoBehaviour {

		/// <summary>
		/// 粒子预制体路径
		/// </summary>
        public static string RootPath = "Particle/Prefab/";

		/// <summary>
		/// Set in Awake and cleared in OnDestroy; the most recently awakened instance wins.
		/// </summary>
		public static ParticleManager Instance;

		private Dictionary<ParticleType, ParticleObject> particleDictionary;

		//================================= Unity流程函数开始 =================================
		void Awake () {
			Instance = this;
		}

		void OnDestroy(){
			Instance = null;
		}

		/// <summary>
		/// The lookup exists only after Start, so PlayEffect calls made before then fail.
		/// Dictionary.Add throws if two entries share a particleType.
		/// </summary>
		void Start () {
			particleDictionary = new Dictionary<ParticleType, ParticleObject>();
			ParticleObject[] particleObjectArray = ZendaRaData.Instance.particleObjectArray;
			for (int i = 0, imax = particleObjectArray.Length; i < imax; i++) {
				particleDictionary.Add (particleObjectArray [i].particleType, particleObjectArray [i]);
			}
		}
		//================================= Unity流程函数结束 =================================

		/// <summary>
		/// 播放效果不旋转
		/// </summary>
		/// <returns>The effect.</returns>
		public GameObject PlayEffect(ParticleType type,Vector3 position,Transform parent = null, int direction =1){
			// Unknown types return null. notDestroy prefabs are instantiated fresh and never
			// pooled; all others come from the pool and return themselves after their duration.
			GameObject obj = null;
			if (particleDictionary.ContainsKey (type)) {
				ParticleObject particleObj = particleDictionary[type];
				if (particleObj.notDestroy) {
					obj = GameObject.Instantiate (Resources.Load<GameObject> (particleObj.path));
					obj.transform.SetParent (parent,true);
					obj.transform.localScale = new Vector3(1,1,1);
                    obj.transform.position = position;
                    obj.GetComponent<ParticleSystem> ().Play ();

				} else {
					obj = ZendaRa.ResourceManager.Instance.GetObjectFromPool (particleObj.path, true, 2, typeof(ParticlePoolObject));
					obj.GetComponent<ParticlePoolObject> ().Play (position,parent);
				}
			}
			if(obj!=null)
			{
				// Applied after Play because the pooled Play resets scale to one; a direction of
				// -1 mirrors the effect on x.
				obj.transform.localScale = new Vector3(direction,1,1);
			}
            return obj;
		}
		/// <summary>
		/// This overload leaves the scale at one whatever direction is passed.
		/// </summary>
		public GameObject PlayEffect(ParticleType type,Quaternion rotation, Vector3 position,Transform parent = null,Direction direction =Direction.Right){
			GameObject gameObj = null;
			if (particleDictionary.ContainsKey (type)) {
				ParticleObject particleObj = particleDictionary[type];
				if (particleObj.notDestroy) {
					gameObj = GameObject.Instantiate (Resources.Load<GameObject> (particleObj.path));
					gameObj.transform.SetParent (parent,true);
					gameObj.transform.localScale = new Vector3(1,1,1);
                    gameObj.transform.position = position;
                    gameObj.GetComponent<ParticleSystem> ().Play ();
				} else {
					gameObj = ZendaRa.ResourceManager.Instance.GetObjectFromPool (particleObj.path, true, 2, typeof(ParticlePoolObject));
					gameObj.GetComponent<ParticlePoolObject> ().Play (position, rotation, parent);
				}
			}

			return gameObj;
		}
		public GameObject PlayEffect(string particlePath,Quaternion rotation, Vector3 position,Transform parent = null,int direction =1 ,bool notDestroy = false, float duration = -1){
			// Null, the bare root path, or the root plus "-1" (for example "Particle/Prefab/-1")
			// are treated as no effect and yield null.
			if (particlePath == null) return  null;
			if(particlePath.Equals(RootPath))return null;
			if(particlePath.Equals(RootPath+"-1"))return null;
			GameObject gameObj = null;

			if (notDestroy) {
				gameObj = GameObject.Instantiate (Resources.Load<GameObject> (particlePath));
				gameObj.transform.SetParent (parent,true);
				gameObj.transform.localScale = new Vector3(1,1,1);
                gameObj.transform.position = position;
                gameObj.GetComponent<ParticleSystem> ().Play ();
			} else {
				gameObj = ZendaRa.ResourceManager.Instance.GetObjectFromPool (particlePath, true, 2, typeof(ParticlePoolObject));
				// A negative duration keeps the prefab's own duration.
				gameObj.GetComponent<ParticlePoolObject> ().Play (position, rotation, parent, duration);
			}
			return gameObj;
        }
	}
}

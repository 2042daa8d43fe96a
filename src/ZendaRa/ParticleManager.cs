/*
 * Plays particle effects, chosen by type or by resource path, either as a fresh instance or as a
 * pooled object. Start indexes the particle configurations from ZendaRaData by ParticleType, so
 * the type-based PlayEffect overloads depend on Start having run; before that the dictionary is
 * null. Configurations marked notDestroy are loaded from Resources, instantiated and played
 * directly. The rest are fetched from ResourceManager's pool and handed to ParticlePoolObject,
 * which positions them, plays them and later returns them to the pool. The static Instance is set
 * in Awake and cleared in OnDestroy.
 */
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

		public static ParticleManager Instance;

		private Dictionary<ParticleType, ParticleObject> particleDictionary;

		//================================= Unity流程函数开始 =================================
		void Awake () {
			Instance = this;
		}

		void OnDestroy(){
			Instance = null;
		}

		void Start () {
			particleDictionary = new Dictionary<ParticleType, ParticleObject>();
			ParticleObject[] particleObjectArray = ZendaRaData.Instance.particleObjectArray;
			for (int i = 0, imax = particleObjectArray.Length; i < imax; i++) {
				// Add throws on a repeated particleType, which aborts Start and leaves the later
				// configurations unindexed.
				particleDictionary.Add (particleObjectArray [i].particleType, particleObjectArray [i]);
			}
		}
		//================================= Unity流程函数结束 =================================

		/// <summary>
		/// 播放效果不旋转
		/// </summary>
		/// <returns>The effect.</returns>
		public GameObject PlayEffect(ParticleType type,Vector3 position,Transform parent = null, int direction =1){
			GameObject effect = null;
			// An unknown type returns null without logging.
			if (particleDictionary.ContainsKey (type)) {
				ParticleObject particleObj = particleDictionary[type];
				if (particleObj.notDestroy) {
					effect = GameObject.Instantiate (Resources.Load<GameObject> (particleObj.path));
					effect.transform.SetParent (parent,true);
					effect.transform.localScale = Vector3.one;
                    effect.transform.position = position;
                    effect.GetComponent<ParticleSystem> ().Play ();

				} else {
					effect = ZendaRa.ResourceManager.Instance.GetObjectFromPool (particleObj.path, true, 2, typeof(ParticlePoolObject));
					effect.GetComponent<ParticlePoolObject> ().Play (position,parent);
				}
			}
			if(effect!=null)
			{
				// Runs after either branch and replaces the unit scale they set, so direction -1
				// gives scale (-1,1,1) and mirrors the effect along x.
				effect.transform.localScale = new Vector3(direction,1,1);
			}
            return effect;
		}
		public GameObject PlayEffect(ParticleType type,Quaternion rotation, Vector3 position,Transform parent = null,Direction direction =Direction.Right){
			GameObject effect = null;
			if (particleDictionary.ContainsKey (type)) {
				ParticleObject particleObj = particleDictionary[type];
				if (particleObj.notDestroy) {
					effect = GameObject.Instantiate (Resources.Load<GameObject> (particleObj.path));
					effect.transform.SetParent (parent,true);
					effect.transform.localScale = Vector3.one;
                    effect.transform.position = position;
                    effect.GetComponent<ParticleSystem> ().Play ();
				} else {
					effect = ZendaRa.ResourceManager.Instance.GetObjectFromPool (particleObj.path, true, 2, typeof(ParticlePoolObject));
					// With three arguments this binds to ParticlePoolObject's overload that skips
					// the end timer for looping systems.
					effect.GetComponent<ParticlePoolObject> ().Play (position, rotation, parent);
				}
			}

			return effect;
		}
		public GameObject PlayEffect(string particlePath,Quaternion rotation, Vector3 position,Transform parent = null,int direction =1 ,bool notDestroy = false, float duration = -1){
			if (particlePath == null) return  null;
			// A path equal to RootPath alone, or to RootPath followed by "-1", returns null
			// without loading anything.
			if(particlePath.Equals(RootPath))return null;
			if(particlePath.Equals(RootPath+"-1"))return null;
			GameObject effect = null;

			if (notDestroy) {
				effect = GameObject.Instantiate (Resources.Load<GameObject> (particlePath));
				effect.transform.SetParent (parent,true);
				effect.transform.localScale = Vector3.one;
                effect.transform.position = position;
                effect.GetComponent<ParticleSystem> ().Play ();
			} else {
				effect = ZendaRa.ResourceManager.Instance.GetObjectFromPool (particlePath, true, 2, typeof(ParticlePoolObject));
				// A negative duration keeps the pooled object's current duration, while zero or
				// more replaces it.
				effect.GetComponent<ParticlePoolObject> ().Play (position, rotation, parent, duration);
			}
			return effect;
        }
	}
}

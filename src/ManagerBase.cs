/*
 * Gives subclasses a SoundManager found in the scene, looked up once and then cached.
 */
using UnityEngine;

public class ManagerBase : MonoBehaviour {

	private SoundManager _soundManager;

	public SoundManager soundManager{
		get{
			
			if(_soundManager == null){
				_soundManager = FindObjectOfType<SoundManager>();
			}
			return _soundManager;

		}
	}
}

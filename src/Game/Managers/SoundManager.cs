/*
 * Keeps the music and game-sound mute flags; each Awake makes itself the static instance.
 */
using UnityEngine;

namespace Game.Managers
{
	public class SoundManager : MonoBehaviour
	{
		public static SoundManager instance;

		public bool MusicMuted;
		public bool GameSoundMuted;

		private void Awake()
		{
			instance = this;
		}
	}
}

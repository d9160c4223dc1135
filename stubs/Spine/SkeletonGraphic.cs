// Replacement for the Spine runtime: a UI skeleton that keeps the queue of animations of each track
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonGraphic : MonoBehaviour
	{
		public Spine.AnimationState AnimationState;
		public float timeScale = 1;

		public SkeletonGraphic()
		{
			AnimationState = new Spine.AnimationState(this);
		}
	}
}

namespace Spine
{
	public class AnimationState
	{
		private readonly Component owner;
		private readonly Dictionary<int, List<string>> tracks = new Dictionary<int, List<string>>();

		public AnimationState(Component owner)
		{
			this.owner = owner;
		}

		public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			List<string> queue;
			if (!tracks.TryGetValue(trackIndex, out queue))
				tracks[trackIndex] = queue = new List<string>();
			queue.Add(animationName);
			Debug.Log(owner.name + ": " + animationName + (loop ? " (loop)" : ""));
		}

		public void ClearTracks()
		{
			tracks.Clear();
		}

		public void ClearTrack(int trackIndex)
		{
			tracks.Remove(trackIndex);
		}

		// For the host: the animations queued on a track, oldest first.
		public IReadOnlyList<string> GetQueue(int trackIndex)
		{
			List<string> queue;
			return tracks.TryGetValue(trackIndex, out queue) ? queue : new List<string>();
		}
	}
}

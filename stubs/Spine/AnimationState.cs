// Stand-in for the Spine runtime's AnimationState and TrackEntry: tracks of timed entries that fire Start, End, Complete and the animations' events.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class TrackEntry
	{
		internal bool ended;
		public Animation Animation { get; internal set; }
		public int TrackIndex { get; internal set; }
		public bool Loop { get; set; }
		public float Delay { get; set; }
		public float TrackTime { get; set; }
		public float TimeScale { get; set; } = 1;
		public TrackEntry Next { get; internal set; }
		public override string ToString() => Animation.Name;
	}

	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);
		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);
		public event TrackEntryDelegate Start, End, Complete;
		public event TrackEntryEventDelegate Event;

		readonly SkeletonData data;
		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		public float TimeScale { get; set; } = 1;

		public AnimationState(SkeletonData data) { this.data = data; }

		public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var entry = NewEntry(trackIndex, animationName, loop);
			SetCurrent(trackIndex, entry);
			return entry;
		}

		/// <summary>Queues after the track's last entry: it starts when that one's TrackTime reaches the delay
		/// (delay &lt;= 0: at the end of its animation, or of its current loop).</summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			var entry = NewEntry(trackIndex, animationName, loop);
			var last = GetCurrent(trackIndex);
			if (last == null)
			{
				SetCurrent(trackIndex, entry);
				entry.Delay = delay;
				return entry;
			}
			while (last.Next != null) last = last.Next;
			last.Next = entry;
			if (delay <= 0)
			{
				float d = last.Animation.Duration;
				if (last.Loop && d > 0) delay += d * (1 + (int)(last.TrackTime / d));
				else delay += Math.Max(d, last.TrackTime);
			}
			entry.Delay = delay;
			return entry;
		}

		TrackEntry NewEntry(int trackIndex, string name, bool loop) =>
			new TrackEntry { Animation = data.FindAnimation(name), TrackIndex = trackIndex, Loop = loop };

		void SetCurrent(int index, TrackEntry entry)
		{
			while (tracks.Count <= index) tracks.Add(null);
			var old = tracks[index];
			tracks[index] = entry;
			entry.Delay = 0;
			if (old != null && old != entry)
			{
				old.Next = null;
				if (!old.ended) { old.ended = true; End?.Invoke(old); }
			}
			Start?.Invoke(entry);
		}

		/// <summary>Advances every track by delta × TimeScale × the entry's TimeScale, firing what that time passes.</summary>
		public void Update(float delta)
		{
			delta *= TimeScale;
			for (int i = 0; i < tracks.Count; i++)
			{
				var e = tracks[i];
				if (e == null) continue;
				float d = delta * e.TimeScale;
				if (e.Delay > 0)
				{
					e.Delay -= d;
					if (e.Delay > 0) continue;
					d = -e.Delay;
					e.Delay = 0;
				}
				while (true)
				{
					var n = e.Next;
					if (n == null || e.TrackTime + d < n.Delay)
					{
						AdvanceTo(i, e, e.TrackTime + d);
						break;
					}
					float rest = e.TrackTime + d - Math.Max(n.Delay, e.TrackTime);
					AdvanceTo(i, e, Math.Max(n.Delay, e.TrackTime));
					if (tracks[i] != e || e.Next != n) break;
					e.Next = null;
					SetCurrent(i, n);
					if (tracks[i] != n) break;
					e = n;
					d = rest;
				}
			}
		}

		// Fires the events in [from, to) and Complete at each end of the animation (each loop); a non-looping entry ends and holds.
		void AdvanceTo(int i, TrackEntry e, float to)
		{
			float from = e.TrackTime, dur = e.Animation.Duration;
			e.TrackTime = to;
			if (to <= from) return;
			if (dur <= 0)
			{
				if (from == 0) { Complete?.Invoke(e); Finish(e); }
				return;
			}
			for (float c = e.Loop ? (float)Math.Floor(from / dur) * dur : 0; c < to; c += dur)
			{
				foreach (var ev in e.Animation.events)
				{
					float t = c + ev.Key;
					if (t >= from && t < to)
					{
						Event?.Invoke(e, new Spine.Event(ev.Key, ev.Value));
						if (tracks[i] != e) return;
					}
				}
				if (c + dur > from && c + dur <= to)
				{
					Complete?.Invoke(e);
					if (tracks[i] != e) return;
					if (!e.Loop) Finish(e);
				}
				if (!e.Loop) break;
			}
		}

		void Finish(TrackEntry e)
		{
			if (e.ended) return;
			e.ended = true;
			End?.Invoke(e);
		}
	}
}

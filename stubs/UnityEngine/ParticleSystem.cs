// Stand-in for Unity's UnityEngine (engine host): a particle effect that emits for one second (playing on activation) and whose particles live one second.
namespace UnityEngine
{
	/// <summary>
	/// Emits ten a second for one second and plays on every activation, whereas Unity uses its
	/// module settings and plays only with playOnAwake.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		private const float Duration = 1f;
		private const float Lifetime = 1f;
		private const float Rate = 10f;
		private double _start = double.NegativeInfinity;
		private double _emitEnd = double.NegativeInfinity;
		private bool _wasLive;

		public int particleCount
		{
			get
			{
				double from = System.Math.Max(_start, Time.now - Lifetime);
				double to = System.Math.Min(_emitEnd, Time.now);
				return to > from ? (int)System.Math.Ceiling((to - from) * Rate) : 0;
			}
		}

		public void Play()
		{
			_start = Time.now;
			_emitEnd = Time.now + Duration;
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
				if (ps._emitEnd > Time.now)
					ps._emitEnd = Time.now;
		}

		public bool IsAlive(bool withChildren = true)
		{
			foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
				if (Time.now < ps._emitEnd + Lifetime)
					return true;
			return false;
		}

		internal override void Refresh()
		{
			bool live = gameObject.Live;
			if (live && !_wasLive)
				Play();
			_wasLive = live;
		}
	}
}

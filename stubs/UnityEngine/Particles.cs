// Stand-in for the Unity engine's ParticleSystem and legacy ParticleEmitter: no particles; they hold their emission settings.
namespace UnityEngine {
	public class ParticleSystem : Component {
		public float emissionRate = 10f;
	}

	public class ParticleEmitter : Component {
		public float minEmission = 50f, maxEmission = 50f;
	}
}

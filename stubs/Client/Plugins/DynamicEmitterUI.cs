// Stand-in for the Sprite Particle Emitter plug-in's UI emitter: a renderer-side effect, nothing to run here.
using UnityEngine;

namespace SpriteParticleEmitter
{
	public class DynamicEmitterUI : MonoBehaviour
	{
	}
}

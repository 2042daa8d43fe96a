// Stand-in for UnityEngine's ParticleSystem (MainModule duration/loop/startColor, MinMaxGradient, Play/Stop/isPlaying),
// ParticleSystemRenderer and ParticleCollisionEvent: no particles are simulated.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] private float duration = 5f;
        [SerializeField] private bool loop = true;
        [SerializeField] private Color startColor = Color.white;
        private bool playing;
        private float playStart;

        public MainModule main { get { return new MainModule(this); } }

        /// <summary>
        /// A non-looping system counts as stopped once duration has passed. Unity keeps isPlaying
        /// true until its last particles die, and no particles exist here.
        /// </summary>
        public bool isPlaying { get { return playing && (loop || Time.time - playStart < duration); } }

        public void Play() { playing = true; playStart = Time.time; }
        public void Stop() { playing = false; }

        public struct MainModule
        {
            private readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration { get { return ps.duration; } set { ps.duration = value; } }
            public bool loop { get { return ps.loop; } set { ps.loop = value; } }
            public MinMaxGradient startColor { get { return new MinMaxGradient(ps.startColor); } set { ps.startColor = value.color; } }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
    }

    public class ParticleSystemRenderer : Renderer { }

    public struct ParticleCollisionEvent { }
}

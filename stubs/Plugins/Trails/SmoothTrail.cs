// Stand-in for PigeonCoopToolkit's trail effect (PigeonCoopToolkit.Effects.Trails.SmoothTrail): keeps whether it emits, draws nothing.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public class SmoothTrail : MonoBehaviour
    {
        public bool Emit;
    }
}

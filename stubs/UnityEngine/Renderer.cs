/* Stand-in for UnityEngine.Renderer: holds its material. Reading `material` gives this renderer its own
   copy of the shared material, as in Unity. */
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _material;
        private bool _ownMaterial;

        public Material sharedMaterial
        {
            get { return _material; }
            set
            {
                _material = value;
                _ownMaterial = false;
            }
        }

        public Material material
        {
            get
            {
                if (!_ownMaterial && _material != null)
                {
                    _material = new Material(_material);
                    _ownMaterial = true;
                }
                return _material;
            }
            set
            {
                _material = value;
                _ownMaterial = true;
            }
        }
    }
}

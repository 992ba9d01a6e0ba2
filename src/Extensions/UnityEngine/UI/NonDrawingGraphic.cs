using UnityEngine;
using UnityEngine.UI;

namespace Extensions.UnityEngine.UI
{
    /// <summary>
    /// A Graphic that renders nothing, so it can take raycasts without drawing or building a mesh.
    /// </summary>
    public class NonDrawingGraphic : Graphic
    {
        public NonDrawingGraphic()
        {
        }

        /// <summary>
        /// Both dirty overrides are no-ops, which stops canvas rebuilds for this element.
        /// </summary>
        public override void SetMaterialDirty() { return; }

        public override void SetVerticesDirty() { return; }

        /// Probably not necessary since the chain of calls `Rebuild()`->`UpdateGeometry()`->`DoMeshGeneration()`->`OnPopulateMesh()`
        /// won't happen; so here really just as a fail-safe.
        protected override void OnPopulateMesh(VertexHelper vh) { vh.Clear(); return; }

    }
}

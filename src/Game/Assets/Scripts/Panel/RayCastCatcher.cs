/*
 * A Graphic that renders nothing: it clears its mesh and ignores dirty marking, yet it can still
 * be hit by UI raycasts.
 */
using UnityEngine.UI;

public class RayCastCatcher : Graphic {
    public override void SetMaterialDirty() { }
    public override void SetVerticesDirty() { }
    protected override void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
}

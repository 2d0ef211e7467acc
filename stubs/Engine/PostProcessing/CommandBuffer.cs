// Stand-in for Unity's UnityEngine.Rendering.CommandBuffer, RenderTargetIdentifier and
// BuiltinRenderTextureType (engine rendering): a command buffer that records the blits issued into it.
using System.Collections.Generic;
using UnityEngine.Rendering.PostProcessing;

namespace UnityEngine.Rendering
{
    /// <summary>
    /// Unity's enum has many more members, with its own values for these two.
    /// </summary>
    public enum BuiltinRenderTextureType { CameraTarget, PropertyName }

    public struct RenderTargetIdentifier
    {
        public readonly BuiltinRenderTextureType type;
        public readonly int nameID;

        public RenderTargetIdentifier(BuiltinRenderTextureType type) { this.type = type; nameID = 0; }
        public RenderTargetIdentifier(int nameID) { type = BuiltinRenderTextureType.PropertyName; this.nameID = nameID; }
        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) { return new RenderTargetIdentifier(type); }
    }

    public class CommandBuffer
    {
        public struct Blit
        {
            public RenderTargetIdentifier source, destination;
            public PropertySheet sheet;
            public int pass;
        }

        public string name = "";
        /// <summary>
        /// Only the fullscreen blits are recorded here; Unity's buffer queues every command and
        /// exposes no list of them.
        /// </summary>
        public readonly List<Blit> blits = new List<Blit>();

        public void Clear() { blits.Clear(); }
    }
}

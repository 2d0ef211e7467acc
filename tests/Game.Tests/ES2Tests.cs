/*
 * Round-trips an AudioClip, a GameObject and two raw textures through one in-memory stream, after
 * ES2Init.Init has set ES2 up. The reads must follow the order of the writes. The stream ends
 * exactly at its length, which shows each reader consumed just what its writer produced.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Kit;

// T3: ES2Init's type table and the AudioClip, GameObject and raw Texture2D round trips.
public class ES2Tests
{
    public ES2Tests() => TestEngine.Reset();

    [Fact]
    public void AClipAGameObjectAndARawTextureRoundTrip()
    {
        ES2Init.Init();
        Assert.True(ES2.initialised);
        // Six samples fill a clip of 3 samples on 2 channels, because SetData takes samples times
        // channels values.
        var samples = new[] { .1f, -.2f, .3f, -.4f, .5f, -.6f };
        AudioClip clip = AudioClip.Create("voice", 3, 2, 22050, false);
        clip.SetData(samples, 0);
        var box = Add<BoxCollider>("crate");
        box.size = new Vector3(2, 3, 4); box.isTrigger = true;
        box.transform.localPosition = new Vector3(1, 2, 3);
        box.transform.localRotation = Quaternion.Euler(0, 90, 0);
        // The Light is added only so the test can show it does not come back. The BoxCollider and
        // transform do.
        box.gameObject.AddComponent<Light>();
        var tex = new Texture2D(2, 1) { filterMode = FilterMode.Point, anisoLevel = 4, wrapMode = TextureWrapMode.Clamp, mipMapBias = .5f };
        tex.SetPixel(0, 0, Color.red); tex.SetPixel(1, 0, new Color(0, 1, 0, .5f));

        var stream = new MemoryStream();
        var writer = new ES2Writer(stream);
        // The texture is written twice: once to be read into an existing Texture2D, and once to be
        // read as a new one.
        writer.Write(clip); writer.Write(box.gameObject); new ES2_RawTexture2D().Write(tex, writer); new ES2_RawTexture2D().Write(tex, writer);
        stream.Position = 0;
        var reader = new ES2Reader(stream);
        AudioClip clip2 = reader.Read<AudioClip>();
        GameObject go2 = reader.Read<GameObject>();
        var tex2 = new Texture2D(2, 1);
        new ES2_RawTexture2D().Read(reader, tex2);
        var tex3 = (Texture2D)new ES2_RawTexture2D().Read(reader);
        Assert.Equal(stream.Length, stream.Position);

        Assert.Equal(("voice", 3, 2, 22050), (clip2.name, clip2.samples, clip2.channels, clip2.frequency));
        var data = new float[6];
        clip2.GetData(data, 0);
        Assert.Equal(samples, data);
        V(new Vector3(1, 2, 3), go2.transform.localPosition);
        R(new Vector3(0, 90, 0), go2.transform.localRotation);
        V(box.size, go2.GetComponent<BoxCollider>().size);
        Assert.True(go2.GetComponent<BoxCollider>().isTrigger);
        Assert.Null(go2.GetComponent<Light>());
        // Both read paths restore the pixels. The in-place read into tex2 also restores the filter
        // mode, anisotropy, wrap mode and mip bias.
        Assert.Equal(tex.GetPixels32(), tex2.GetPixels32());
        Assert.Equal(tex.GetPixels32(), tex3.GetPixels32());
        Assert.Equal((FilterMode.Point, 4, TextureWrapMode.Clamp, .5f), (tex2.filterMode, tex2.anisoLevel, tex2.wrapMode, tex2.mipMapBias));
    }
}

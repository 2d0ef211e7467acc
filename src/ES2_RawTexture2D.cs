/*
 * Stores a Texture2D as length-prefixed raw pixel bytes, then filter mode, anisotropic level, wrap
 * mode and mip bias, and restores them into a given texture or a new one. Read visits the fields
 * in the order Write emits them, and the leading count byte sets how many fields are read.
 * The bytes follow the texture's width, height and format, which size the texture they load into.
 */
using UnityEngine;
using System;

public sealed class ES2_RawTexture2D : ES2Type {
	public override void Write(object data, ES2Writer writer)
	{
		Texture2D obj = (Texture2D)data;
		writer.writer.Write((System.Byte)6); // Field count
		byte[] bytes = obj.GetRawTextureData();
		writer.writer.Write (obj.width);
		writer.writer.Write (obj.height);
		writer.writer.Write ((int)obj.format);
		writer.writer.Write (bytes.Length);
		writer.writer.Write (bytes);
		writer.writer.Write ((int)obj.filterMode);
		writer.writer.Write (obj.anisoLevel);
		writer.writer.Write ((int)obj.wrapMode);
		writer.writer.Write (obj.mipMapBias);
	}

	public override object Read (ES2Reader reader)
	{
			Texture2D obj = new Texture2D(0, 0);
			Read(reader, obj);
			return obj;
	}

	public override void Read(ES2Reader reader, object obj)
	{
		Texture2D texture = (Texture2D)obj;
		// Each loop index reads one field in the same order Write emitted them; an index past 4
		// reaches the default case and ends the read.
		byte arrayCount = reader.reader.ReadByte();
		for(int i = 0; i < arrayCount; ++i)
		{
			switch(i)
			{
			case 0:
				// The length written before the bytes tells ReadBytes how many to take; Apply then
				// uploads the loaded pixels.
				texture.Resize(reader.reader.ReadInt32(), reader.reader.ReadInt32(), (TextureFormat)reader.reader.ReadInt32(), false);
				byte[] data = reader.reader.ReadBytes(reader.reader.ReadInt32());
				texture.LoadRawTextureData(data);
				texture.Apply ();
				break;
			case 1:
				texture.filterMode = (FilterMode)reader.reader.ReadInt32();
				break;
			case 2:
				texture.anisoLevel = reader.reader.ReadInt32();
				break;
			case 3:
				texture.wrapMode = (TextureWrapMode)reader.reader.ReadInt32();
				break;
			case 4:
				texture.mipMapBias = reader.reader.ReadSingle();
				break;
			default:
				return;
			}
		}
	}

	public ES2_RawTexture2D() : base(typeof(Texture2D)) { key = 17; }
}

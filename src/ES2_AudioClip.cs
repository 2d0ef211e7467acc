/*
 * Serializes an AudioClip for Easy Save 2 as a field-count byte followed by its name, sample
 * count, channel count, frequency and the float sample array, and builds a new clip from that
 * stream on load. Read walks the fields by index, so the order Write emits must match the case
 * numbers in Read, and the clip only exists once case 4 is reached.
 */
using UnityEngine;
using System.IO;
using System;
using System.ComponentModel;

[EditorBrowsable (EditorBrowsableState.Never)]
public sealed class ES2_AudioClip : ES2Type {
	public override void Write(System.Object data, ES2Writer writer){
		AudioClip obj = (AudioClip)data;
		writer.writer.Write((System.Byte)5); // Field count

		// GetData fills interleaved samples for every channel, so the buffer needs samples times
		// channels floats; for example, 44100 stereo samples give 88200 values.
		float[] audioDatas = new float[obj.samples * obj.channels];
		obj.GetData (audioDatas, 0);

		writer.writer.Write(obj.name);
		writer.writer.Write(obj.samples);
		writer.writer.Write(obj.channels);
		writer.writer.Write(obj.frequency);
		writer.Write<float>(audioDatas);
	}

	public override object Read (ES2Reader reader)
	{
		AudioClip audioClip = null;
		string clipName = "";
		int samples = 0;
		int channels = 0;
		int frequency = 0;

		// With a stored count below five the loop ends before case 4 and null is returned; the
		// fifth field creates the clip and fills it from the stored array.
		int arrayCount = reader.reader.ReadByte ();
		for (int i = 0; i < arrayCount; i++) 
		{
			switch(i)
			{
			case 0:
				clipName = reader.reader.ReadString (); // Clip name
				break;
			case 1:
				samples = reader.reader.ReadInt32 (); // Sample count
				break;
			case 2:
				channels = reader.reader.ReadInt32 (); // Channel count
				break;
			case 3:
				frequency = reader.reader.ReadInt32 (); // Frequency
				break;
			case 4:
                    audioClip = AudioClip.Create(clipName, samples, channels, frequency, false);
				audioClip.SetData(reader.ReadArray<float>(new ES2_float()), 0);
				break;
			default:
				return audioClip;
			}
		}
		return audioClip;
	}

	public ES2_AudioClip() : base(typeof(AudioClip)) { key = 25; }
}

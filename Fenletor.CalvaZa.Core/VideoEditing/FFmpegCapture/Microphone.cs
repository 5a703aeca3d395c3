/*
 * Audio capture device, tagged deviceType.Audio and given its name.
 */
using Fenletor.CalvaZa.Core.Utils.File;

namespace Fenletor.CalvaZa.Core.VideoEditing.FFmpegCapture
{
	class Microphone : Device
	{
		public Microphone(string name)
		{
			this.type = deviceType.Audio;
			this.name = name;
		}
	}
}

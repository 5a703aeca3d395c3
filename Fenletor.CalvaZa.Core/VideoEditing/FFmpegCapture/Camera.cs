/*
 * A video device whose capability list FFmpeg.getCapabilities refreshes through the recorder and
 * then returns.
 */
using System;
using System.Collections.Generic;

namespace Fenletor.CalvaZa.Core.VideoEditing.FFmpegCapture
{
    class Camera : Device
    {
        public List<VideoCapability> capability = new List<VideoCapability>();

        public Camera(String name)
        {
            this.type = Device.deviceType.Video;
            this.name= name; 
        }
    }
}

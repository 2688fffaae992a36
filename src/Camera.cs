/*
 * A serializable camera entry whose channel is written as the XML attribute "channel"; a new
 * Camera starts at channel -1.
 */
using System;
using System.Xml.Serialization;

namespace SelvoVan.AWPISHttpSocket.AWPISHttpSocketConfiguration
{
  /// <summary>
  /// Class (set) represents camera.
  /// </summary>
  [Serializable]
  public class Camera
  {
    [XmlAttribute("channel")]
    public Int32 Channel
    {
      get { return (this.channel); }
      set { this.channel = value; }
    }
    private Int32 channel = -1;
  }
}

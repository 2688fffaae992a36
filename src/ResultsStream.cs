/*
 * A serializable results-stream entry holding a channel and two flags, each stored as an XML
 * attribute; new instances have both flags true and channel -1.
 */
using System;
using System.Xml.Serialization;

namespace SelvoVan.AWPISHttpSocket.AWPISHttpSocketConfiguration
{
  /// <summary>
  /// Class (set) represents results stream.
  /// </summary>
  [Serializable]
  public class ResultsStream : ICloneable
  {
    [XmlAttribute("alarms")]
    public bool Alarms
    {
      get { return (this.alarms); }
      set { this.alarms = value; }
    }
    private bool alarms = true;

    [XmlAttribute("keyFrames")]
    public bool KeyFrames
    {
      get { return (this.keyFrames); }
      set { this.keyFrames = value; }
    }
    private bool keyFrames = true;

    [XmlAttribute("channel")]
    public Int32 Channel
    {
      get { return (this.channel); }
      set { this.channel = value; }
    }
    private Int32 channel = -1;

    /// <summary>
    /// Copies all three properties into a new instance; since they are value types, the copy shares
    /// no state with the original.
    /// </summary>
    public Object Clone()
    {
      ResultsStream newStream = new ResultsStream();
      newStream.Alarms = this.Alarms;
      newStream.Channel = this.Channel;
      newStream.KeyFrames = this.KeyFrames;
      return (newStream);
    }
  }
}

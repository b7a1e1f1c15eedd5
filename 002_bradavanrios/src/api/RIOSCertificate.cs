/*
 * Holds one certificate record as a protobuf-net message, so it can be serialized by field number,
 * and as an INotifyPropertyChanged source, so bound views see edits. Each property setter stores
 * its backing field and then raises PropertyChanged with the property's own name, on every
 * assignment even when the value is unchanged. Fields 1 to 3 are marked required. The rest carry
 * DefaultValue attributes that protobuf-net compares against to decide whether to write them.
 * Unrecognised fields met while reading are kept in a lazily created extension object.
 */
using System;

namespace bradavan.rios.api
{
  [global::ProtoBuf.ProtoContract(Name= @"RIOSCertificate")]
  [global::System.Serializable]
  public class RIOSCertificate : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    private string _Issuer_Name;
    private string _Serial_Number;
    private string _Subject_Name;
    /// <summary>
    /// Starts at "" to match the DefaultValue on IsRevoked, so a new instance reads as the default
    /// and an unchanged value is left out when serialized.
    /// </summary>
    private string _IsRevoked = "";
    private byte[] _Cert_Data;
    private CertificateEncoding _Cert_Format;
    private bool _IsInstalledCA;
    private int _Site_ID;
    private global::ProtoBuf.IExtension extensionObject;

    public RIOSCertificate() {}

    /// <summary>
    /// Required members are written whatever their value. Field numbers, not names, identify
    /// members on the wire, so renumbering any member breaks data already stored.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Issuer_Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Issuer_Name
    {
      get { return _Issuer_Name; }
      set 
      {
        _Issuer_Name = value;
        OnPropertyChanged("Issuer_Name");
      }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Serial_Number", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Serial_Number
    {
      get { return _Serial_Number; }
      set 
      {
        _Serial_Number = value;
        OnPropertyChanged("Serial_Number");
      }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Subject_Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Subject_Name
    {
      get { return _Subject_Name; }
      set 
      {
        _Subject_Name = value;
        OnPropertyChanged("Subject_Name");
      }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"IsRevoked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string IsRevoked
    {
      get { return _IsRevoked; }
      set 
      {
        _IsRevoked = value;
        OnPropertyChanged("IsRevoked");
      }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Cert_Data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] Cert_Data
    {
      get { return _Cert_Data; }
      set 
      {
        _Cert_Data = value;
        OnPropertyChanged("Cert_Data");
      }
    }

    /// <summary>
    /// TwosComplement writes the enum's integer value as a plain varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Cert_Format", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(CertificateEncoding.RIOSCERT_PEM)]
    public CertificateEncoding Cert_Format
    {
      get { return _Cert_Format; }
      set 
      {
        _Cert_Format = value;
        OnPropertyChanged("Cert_Format");
      }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"IsInstalledCA", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool IsInstalledCA
    {
      get { return _IsInstalledCA; }
      set 
      {
        _IsInstalledCA = value;
        OnPropertyChanged("IsInstalledCA");
      }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"Site_ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Site_ID
    {
      get { return _Site_ID; }
      set 
      {
        _Site_ID = value;
        OnPropertyChanged("Site_ID");
      }
    }
    /// <summary>
    /// Passes the backing field by reference so the helper can create and store the extension
    /// object when it is first needed and createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #region INPC
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      // With no subscribers the event is null, so raising it unchecked would throw a
      // NullReferenceException.
      if (PropertyChanged != null)
      {
        this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion
  }
}

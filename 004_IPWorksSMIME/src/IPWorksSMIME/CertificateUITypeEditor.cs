using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// Design-time editor of a Certificate property: picks a DER or PEM certificate file.
  /// </summary>
  public class CertificateUITypeEditor : UITypeEditor {
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
      return UITypeEditorEditStyle.Modal;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
      using (OpenFileDialog dialog = new OpenFileDialog()) {
        dialog.Filter = "Certificates (*.cer;*.crt;*.pem;*.der)|*.cer;*.crt;*.pem;*.der|All files (*.*)|*.*";
        if (dialog.ShowDialog() != DialogResult.OK) return value;
        return new Certificate(System.IO.File.ReadAllBytes(dialog.FileName));
      }
    }
  }
}

using System.Data;
using System.Windows.Forms;

namespace eSigner
{
    /// <summary>
    /// Sertifikatın yoxlanılması zamanı tapılan xətaların protokolu
    /// </summary>
    public partial class ProtocolForm : Form
    {
        /// <summary>
        /// mode 0: imzalamadan və ya şifrləmədən əvvəl soruşur, "Bəli" Yes qaytarır;
        /// mode 1: yalnız göstərir.
        /// </summary>
        public ProtocolForm(Form owner, DataTable protocol, int mode)
        {
            InitializeComponent();

            Owner = owner;
            gProtocol.DataSource = protocol;
            if (mode == 0)
            {
                lQuestion.Text = "Sertifikatın yoxlanılması zamanı xətalar aşkar edildi. Davam etmək istəyirsinizmi ?";
            }
            else
            {
                lQuestion.Text = "Sertifikatın yoxlanılması zamanı aşkar edilən xətalar";
                bYes.Visible = false;
                bNo.Text = "Bağlamaq";
            }
        }
    }
}

/*
 * Dialog that shows the name and value of up to 32 attributes from Atts in fixed rows of named
 * controls, and writes edited values back when Modify is pressed. Atts must be set before the
 * window loads. The caller reads the int DialogResult afterwards: 1 after Modify, 0 after Cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FENDATIX.Wood.MultiPlot
{
    public partial class frmEditAtt : Window
    {
        public AttributeList Atts { get; set; }
        public int SelectedIndex { get; set; }
        /// <summary>
        /// Result code for the caller: 0 after Cancel, 1 after Modify.
        /// </summary>
        public int DialogResult { get; set; }

        public frmEditAtt()
        {
            InitializeComponent();
        }

        private void butCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = 0; 
            // The window is hidden rather than closed, so the same instance can be shown again.
            this.Hide();
        }

        private void butModify_Click(object sender, RoutedEventArgs e)
        {
            SaveChanges();
            
            this.DialogResult = 1;
            this.Hide();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SetValues();
        }

        private void SetValues()
        {
            // Controls are looked up by a two-digit index suffix, so i = 5 finds lblAtt05,
            // txtAtt05 and chkAtt05.
            for (int i = 0; i < 32; i++)
            {
                Label lbl = (Label)this.FindName("lblAtt" + i.ToString("D2"));
                TextBox txt = (TextBox)this.FindName("txtAtt" + i.ToString("D2"));
                CheckBox del = (CheckBox)this.FindName("chkAtt" + i.ToString("D2"));

                if (i < Atts.Count)
                {
                    lbl.Content = Atts.AttributeName[i];
                    txt.Text = Atts.AttributeValue[i];
                    // A value of "-" locks both the text box and its checkbox for that row.
                    if (txt.Text == "-")
                    {
                        txt.IsEnabled = false;
                        del.IsEnabled = false;
                    }

                    else
                    {
                        txt.IsEnabled= true;
                        del.IsEnabled = true;
                    }

                }

                else
                {
                    lbl.Visibility = Visibility.Hidden;
                    txt.Visibility = Visibility.Hidden;
                    del.Visibility = Visibility.Hidden;
                    // Grid rows sit one above the attribute index. The window shrinks by each
                    // hidden row's rendered height before that row is collapsed to zero.
                    var old = grdAtts.RowDefinitions[i + 1].ActualHeight;
                    grdAtts.RowDefinitions[i+1].Height = new GridLength(0);
                    this.Height = this.Height - old;
                }
            }
        }

        private void SaveChanges()
        {
            // Stops at whichever is smaller, the attribute count or the 32 control rows.
            for (int i = 0; i < Atts.Count && i < 32; i++)
            {
                TextBox txt = (TextBox)this.FindName("txtAtt" + i.ToString("D2"));
                CheckBox del = (CheckBox)this.FindName("chkAtt" + i.ToString("D2"));

                // Only edited values reach ModifyAttribute, so a ticked checkbox on an unchanged
                // value is never sent.
                if (txt.Text != Atts.AttributeValue[i])
                {
                    var d = del.IsChecked.Value;
                    Atts.ModifyAttribute(i, txt.Text, d);
                }
            }
        }

    }
}

global using CalnoVia.Properties;
global using PropertyValueChangedEventArgs = CalnoVia.Properties.PropertyValueChangedEventArgs;
global using System.Windows.Forms;

global using CalnoVia.Properties;
global using MenuItem = GedSite.Scripting.MenuItem;
global using PropertyValueChangedEventArgs = CalnoVia.Properties.PropertyValueChangedEventArgs;
global using System.Windows.Forms;

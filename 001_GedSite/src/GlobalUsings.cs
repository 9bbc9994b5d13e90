global using CalnoVia.Properties;
global using System.Windows.Forms;

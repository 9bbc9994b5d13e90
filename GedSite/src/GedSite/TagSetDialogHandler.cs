	/*
	 * Edits tag-set items in the property dialog. The constructor runs first and, for a new cards
	 * or table item, appends default child XML under ParentElement. CanSave then blocks saving a
	 * list with no values or a table with no enabled columns. DialogOpen adds a wizard menu whose
	 * numbered entries set accept flags and add criteria terms on the live properties control.
	 */
	using System;
	using System.Windows.Forms;
	using System.Xml;
	using CalnoVia.PropertyControls;
	using CalnoVia.Properties;
	using CalnoVia.Xml;
	
	namespace GedSite
	{
	   /// <summary>
	   /// Tag set property handler.
	   /// </summary>		
	   public sealed class TagSetDialogHandler : IGroupDialogHandler
	   {
	      readonly PropertiesContext _pc;
	      readonly string _panelType;
	
	      public TagSetDialogHandler(PropertiesContext propertiesContext, string key, bool newItem)
	      {
	         _pc = propertiesContext;
	         _panelType = key;
	         
	         // Cards, Table panels
	         // After creating new XML element for one of these items 
	         // add child elements to define the item.
	         if (newItem)
	         {	
	         	// Only cards and table items get seeded children; other new items start empty.
	         	if (key == @"pe-item-tag-set-cards")
	         	{
	         		AddCardItemsForNewCardItem();	         	
	         	}
	         	else if (key == @"pe-item-tag-set-table")
	         	{
	         		AddColumnsForNewTableItem();	         	
	         	}
	         }
	      }
	
	      public bool CanSave()
	      {
	      	// Panel types not listed here can always be saved.
	      	switch(_panelType)
	      	{
	      		case @"pe-item-tag-set-list":
	      			return ListValueIsNotEmpty();
	      		
	      		case @"pe-item-tag-set-table":
	      			return GetColumnCount() > 0;
	      			
	      		default:
		            return true;
	      	}
	      }
	      
	      private int GetColumnCount()
	      {
	      	int count = 0;
	      	// Counts only column elements inside the columns group that are enabled. For example,
	      	// after AddColumnsForNewTableItem and EnableItems the count is three.
	      	foreach(XmlElement element in _pc.ParentElement.GetNodeList(string.Format("p[@k='{0}']/p[@k='{1}']", @"pe-item-tag-set-columns", @"pe-item-tag-set-column")))
	      	{
	      		if (_pc.File.GetValueBoolean(element, @"item.enabled", false))
	      			++count;
	      	}
	      	
	      	return count;
	      }
	
	      private bool ListValueIsNotEmpty()
	      {
	      	// Saving passes when the predefined choice is anything but "manual", or when a manual
	      	// value has non-blank text. "manual" with a blank value fails.
	      	return (!_pc.File.GetValueString(_pc.ParentElement, @"panel.list-predefined-values").Equals(@"manual"))
	      		|| (!string.IsNullOrWhiteSpace(_pc.File.GetValueString(_pc.ParentElement, @"panel.list-value")));
	      }
	
	      
	      private void AddCardItemsForNewCardItem()
	      {
	      	string path = GetTemplatePath(@"card-panel-default.xml");
	      	// With no template file the new item is left without children.
	      	if (string.IsNullOrEmpty(path))
	      		return;
	      		
	      	XmlDocument doc = _pc.ParentElement.OwnerDocument;
	
	      	XmlDocument docTemplate = new();
	      	docTemplate.Load(path);
	      	XmlElement elmTemplate = docTemplate.DocumentElement;
	
	      	// Template nodes belong to another document, so each top-level p is deep-imported into
	      	// the owning document before appending.
	      	foreach (XmlElement element in elmTemplate.GetNodeList(@"p"))
	      	{
	      		XmlNode el = doc.ImportNode(element, true);
	      		_pc.ParentElement.AppendChild(el);
	      	}
	      	// Runs after the append so the newly added children are covered.
	      	_pc.File.EnableItems(_pc.ParentElement);
	      }
	      
	      string GetTemplatePath(string filename)
	      {
	      	return _pc.FolderSet.GetFilePath(@"Templates\" + filename);
	      }
	
	      private void AddColumnsForNewTableItem()
	      {
	      	// {0} and {1} are the heading and predefined-values keys. Each column then pairs a
	      	// display name with its stored key: label, date, sentence.
	      	const string elementTemplate = @"<p k=""pe-item-tag-set-columns"" v="""">
	   <p k=""pe-item-tag-set-column"">
	     <p k=""{0}"" v=""{2}"" />
	     <p k=""{1}"" v=""{3}"" />
	   </p>
	   <p k=""pe-item-tag-set-column"">
	     <p k=""{0}"" v=""{4}"" />
	     <p k=""{1}"" v=""{5}"" />
	   </p>
	   <p k=""pe-item-tag-set-column"">
	     <p k=""{0}"" v=""{6}"" />
	     <p k=""{1}"" v=""{7}"" />
	   </p>
	</p>";
	
	      	PropertyDefinitionEnum pdEnum = _pc.Definitions[@"panel.column-predefined-values"] as PropertyDefinitionEnum;
	      	string nameLabel = pdEnum.GetEnumNameByKey(@"label"); 
	      	const string valueLabel = @"label";
	      	string nameDate = pdEnum.GetEnumNameByKey(@"date"); 
	      	const string valueDate = @"date";
	      	string nameSentence = pdEnum.GetEnumNameByKey(@"sentence"); 
	      	const string valueSentence = @"sentence";
	      	// Names come from the enum definition, so headings follow its wording while the stored
	      	// values stay fixed keys.
	      	string xml = string.Format(elementTemplate, "panel.column-heading", "panel.column-predefined-values", nameLabel, valueLabel, nameDate, valueDate, nameSentence, valueSentence);
	      	// A fragment created from the owner document parses straight into it, so no import
	      	// step is needed.
	      	XmlDocumentFragment fragment = _pc.ParentElement.OwnerDocument.CreateDocumentFragment();
	      	fragment.InnerXml = xml;
	      	_pc.ParentElement.AppendChild(fragment);
	      	_pc.File.EnableItems(_pc.ParentElement);
	      }
	
	      public void DialogOpen()
	      {
	      	// A new wizard menu is built on each dialog open.
	      	AddWizardMenu();
	      }
	
	      public void PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
	      {
	      }
	
	      public void DialogClose(bool saving)
	      {
	      }
	
	      private void AddWizardMenu()
	      {
	      	// add to the property editor window
	      	var fpe = ((PropertiesControl)_pc.PropertiesControl).ParentForm as FormPropertyEditor;
	      	int wizardItemCount = 0;
	      	var item = new ToolStripMenuItem(_pc.GetName(@"ui.menu-tag-filter-wizard"));
	      	item.Name = "wizardMenu";
	      	item.Click += new EventHandler(DoWizardMenuClick);
	      	item.Tag = @"ui.menu-tag-filter-wizard";
	      	
	      	while (true)
	      	{
	      		// Probes keys ...-01, -02 and so on, stopping at the first whose text starts with
	      		// "ui.". For example, if only 01 and 02 have text, the menu has two subitems.
	      		string text = _pc.GetName(@"ui.menu-tag-filter-wizard-" + (++wizardItemCount).ToString(@"00"));
	      		if (text.StartsWith("ui."))
	      			break;
	      			
	      		var subitem = new ToolStripMenuItem();
	      		subitem.Name = "wizardItem" + wizardItemCount.ToString(@"00");
	      		// The Tag holds the unpadded number ("1", "2"), which is what DoWizardItemClick
	      		// matches on.
	      		subitem.Tag = wizardItemCount.ToString();
	      		subitem.Text = text;
	      		subitem.Click += new EventHandler(DoWizardItemClick);
	      		
	      		item.DropDownItems.Add(subitem);
	      	}
	      	
	      	fpe.MenuManager.AddMenu(item);
	      }
	      
	      private void DoWizardMenuClick(object sender, EventArgs e)
	      {
	      	var wizardMenu = sender as ToolStripMenuItem;
	      	if (wizardMenu != null)
	      	{
	      		// Re-checked on each click, so the subitems are enabled only while the dialog
	      		// shows the tag-filter group.
	      		bool isFilter = _pc.DefinitionsGroupKey.Equals(@"pe-item-tag-set-tag-filter");
	      		foreach(object item in wizardMenu.DropDownItems)
	      		{
	      			var subitem = item as ToolStripMenuItem;
	      			if (subitem != null)
	      			{
	      				subitem.Enabled = isFilter;
	      			}
	      		}
	      	}
	      }
	      
	      private void DoWizardItemClick(object sender, EventArgs e)
	      {
	      	var subitem = sender as ToolStripMenuItem;
	      	if (subitem != null)
	      	{
	      		string text = subitem.Tag.ToString();
	      		// Subitems 1–3 accept events and add an event criterion; 4 accepts names and adds
	      		// a name criterion. Any other tag does nothing.
	      		if (text == @"1")
	      		{
	      			Accept(@"accept-events");
	      			WizardAddTerm(@"criteria-tree-events", @"criteria-tag-primary");
	      		}
	      		else if (text == @"2")
	      		{
	      			Accept(@"accept-events");
	      			WizardAddTerm(@"criteria-tree-events", @"criteria-event-principal");
	      		}
	      		else if (text == @"3")
	      		{
	      			Accept(@"accept-events");
	      			WizardAddTerm(@"criteria-tree-events", @"criteria-event-tag-type");
	      		}
	      		else if (text == @"4")
	      		{
	      			Accept(@"accept-names");
	      			WizardAddTerm(@"criteria-tree-names", @"criteria-name-tag-type");
	      		}
	      	}
	      }
	      
	      void Accept(string key)
	      {
	      	var pc = _pc.PropertiesControl as PropertiesControl;
	      	// Writes through the live control, so the flag is shown in the open dialog, not
	      	// written to the XML directly.
	      	pc.SetPropertyValue(@"criteria." + key, @"1");
	      }
	
	      void WizardAddTerm(string parentKey, string termKey)
	      {
	      	var pc = _pc.PropertiesControl as PropertiesControl;
	      	var tree = pc.GetControlByKey(parentKey) as PropertyControlTree;
	      	// If the key does not map to a tree control, no term is added.
	      	if (tree != null)
	      	{	      		
	      		tree.AddItem(termKey);
	      	}
	      }
	   }
	}

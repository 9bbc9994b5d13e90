	/*
	 * Fills in slideshow effect parameters: when the effect property changes, the chosen effect
	 * key is looked up in a shared table. The matching parameter text is written into the
	 * parameters property of the open dialog. The table is built once, by the first constructor
	 * call, and is reused by later handlers.
	 */
	using System.Collections.Generic;
	using CalnoVia.Properties;
	using CalnoVia.PropertyControls;
	using CalnoVia.Text;
	using CalnoVia.Utility;
	
	namespace GedSite
	{
	   /// <summary>
	   /// user-slideshow Dialog Handler
	   /// </summary>		
		public sealed class UserSlideshowDialogHandler : IGroupDialogHandler
		{
			readonly PropertiesContext _pc;
			/// <summary>
			/// Static and filled lazily, so every handler instance shares one table. Each key maps
			/// to the parameter text stored verbatim in item-slideshow-main.parameters.
			/// </summary>
			static Dictionary<string, string> _effectParameters;
	
			public UserSlideshowDialogHandler(PropertiesContext propertiesContext, string key, bool newItem)
			{
				_pc = propertiesContext;
				if (_effectParameters == null)
				{
					_effectParameters = new Dictionary<string, string>()
					{
						{@"none", "speed: 1"},
						{@"blindX", "fx: 'blindX'"}, 
						{@"blindY", "fx: 'blindY'"}, 
						{@"blindZ", "fx: 'blindZ'"}, 
						{@"cover", "fx: 'cover'"}, 
						{@"curtainX", "fx: 'curtainX', speed: 'slow', sync: false"}, 
						{@"curtainY", "fx: 'curtainY', speed: 'slow', sync: false"}, 
						{@"fade", "fx: 'fade', speed: 2500"}, 
						{@"fadeZoom", "fx: 'fadeZoom'"}, 
						{@"growX", "fx: 'growX'"}, 
						{@"growY", "fx: 'growY'"}, 
						{@"scrollDown", "fx: 'scrollDown', speed: 500"}, 
						{@"scrollHorz", "fx: 'scrollHorz', speed: 500"}, 
						{@"scrollLeft", "fx: 'scrollLeft', speed: 500"}, 
						{@"scrollRight", "fx: 'scrollRight', speed: 500"}, 
						{@"scrollUp", "fx: 'scrollUp', speed: 500"}, 
						{@"scrollVert", "fx: 'scrollVert', speed: 500"},
						{@"shuffle", "fx: 'shuffle'"}, 
						{@"slideX", "fx: 'slideX'"}, 
						{@"slideY", "fx: 'slideY'"}, 
						{@"toss", "fx: 'toss'"}, 
						{@"turnDown", "fx: 'turnDown'"}, 
						{@"turnLeft", "fx: 'turnLeft'"}, 
						{@"turnRight", "fx: 'turnRight'"}, 
						{@"turnUp", "fx: 'turnUp'"}, 
						{@"uncover", "fx: 'uncover'"}, 
						{@"wipe", "fx: 'wipe'"}, 
						{@"zoom", "fx: 'zoom', sync: false"}
					};
				}
			}
	
			public bool CanSave()
			{
				return true;
			}
	
			public void DialogOpen()
			{
			}
	
			public void PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
			{
	         if (e.PropertyValue.Key.Equals(@"item-slideshow-main.effect"))
	         {
	         	var pc = _pc.PropertiesControl as PropertiesControl;
	         	if (pc != null)
	         	{
	         		string parameters;
	         		// An effect missing from the table leaves the current parameters untouched.
	         		// Choosing "fade" sets them to "fx: 'fade', speed: 2500".
	         		if (_effectParameters.TryGetValue(e.PropertyValue.Value, out parameters))
	         		{
	         			// Goes through the live control so the new value shows in the open dialog.
	         			pc.SetPropertyValue(@"item-slideshow-main.parameters", parameters);
	         		}
	         	}
	         }
			}
	
			public void DialogClose(bool saving)
			{
			}
	
	   }
	}

/*
 * Reads company details for report headers from the InformationForReportTool section of the
 * application configuration. The section handler turns each InformationForReportToolInfo element
 * into a property/value item, stored in a hashtable by property. SysInfo is created once through
 * GetSysInfo and copies the known keys into its fields. Callers read the company fields and may
 * overwrite the image fields on that shared instance.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Xml;

using Ease.Core;
using Ease.Core.Framework;



namespace Ease.SearchTools.Objects
{
	public class InformationForReportToolConfig
	{
		public InformationForReportToolConfig()
		{
		}

		private Hashtable _items = new Hashtable();

		public Hashtable InformationForReportToolConfigItems
		{
			get
			{
				return _items;
			}
		}

		public void Add(InformationForReportToolConfigItem item)
		{
			// Keyed by Property; Hashtable.Add throws on a repeated key, so a section listing the
			// same property twice fails to load.
			_items.Add(item.Property,item);
		}
	}

	public class InformationForReportToolConfigItem
	{
		private string _typeName;
		private string _value;

		public InformationForReportToolConfigItem(string typeName)
		{
			_typeName = typeName;
			_value = string.Empty;
		}

		public string Property 
		{
			get 
			{
				return _typeName;
			}

			set 
			{
				_typeName = value;
			}
		}

		public string Value
		{
			get 
			{
				return _value;
			}
			set 
			{
				_value = value;
			}
		}

	}


	internal class InformationForReportToolConfigHandler:IConfigurationSectionHandler
	{
		#region IConfigurationSectionHandler Members

  
		public object Create(object parent, object configContext, XmlNode section)
		{

			InformationForReportToolConfig config = new InformationForReportToolConfig();

			// Elements without a property attribute are skipped; an element without a value
			// attribute is added with an empty value.
			foreach (XmlNode child in section.SelectNodes("InformationForReportToolInfo"))
			{
				XmlAttribute att1 = child.Attributes["property"];
				if (att1 != null)
				{
					InformationForReportToolConfigItem item = new InformationForReportToolConfigItem(att1.Value);
					XmlAttribute att2 = child.Attributes["value"];
					if (att2 != null)
					{
						try 
						{
							item.Value = att2.Value;
						}
						catch (FormatException) 
						{
							throw new ConfigurationException("Invalid Cache Setting for " + item.Property);
						}
					}
					config.Add(item);
				}
			}
	
			return config;
		}
		#endregion
	}



	public class SysInfo
	{
		private const string configSection = "InformationForReportTool";
		/// <summary>
		/// Set by the private constructor and shared by all callers.
		/// </summary>
		private static InformationForReportToolConfig _config;


		public static object GetConfig(string sectionName)
		{
			// A missing section yields an empty configuration, so the report headers go without
			// company details.
			object obj=ConfigurationSettings.GetConfig(sectionName);

			if (obj == null)
				return new InformationForReportToolConfig();

			return obj;
		}

		/// <summary>
		/// The single instance handed out by GetSysInfo.
		/// </summary>
		private static SysInfo _system;

		/// <summary>
		/// These stay null when their key is absent from the section, while the image fields below
		/// default to empty strings.
		/// </summary>
		private string _companyName;
		private string _address;
		private string _fax;
		private string _phone;
		private string _web;
		private string _email;

		private string _imageName = string.Empty;
		private string _imageWidth = string.Empty;
		private string _imageHeight = string.Empty;


		private SysInfo()
		{
			if (_system == null)
			{
				_config = new InformationForReportToolConfig();

				// The section must be built by InformationForReportToolConfigHandler; any other
				// result fails this cast.
				_config = (InformationForReportToolConfig)GetConfig(configSection);


				// Keys are matched case-sensitively by the hashtable's default comparer. Only the
				// nine keys below are read; other properties stay in the config unused.
				if(_config.InformationForReportToolConfigItems.ContainsKey("CompanyName"))
					_companyName = ((InformationForReportToolConfigItem)_config.InformationForReportToolConfigItems["CompanyName"]).Value ;

				if(_config.InformationForReportToolConfigItems.ContainsKey("Address"))
					_address = ((InformationForReportToolConfigItem)_config.InformationForReportToolConfigItems["Address"]).Value ;
				
				if(_config.InformationForReportToolConfigItems.ContainsKey("Phone"))
					_phone = ((InformationForReportToolConfigItem)_config.InformationForReportToolConfigItems["Phone"]).Value ;

				if(_config.InformationForReportToolConfigItems.ContainsKey("Fax"))
					_fax = ((InformationForReportToolConfigItem)_config.InformationForReportToolConfigItems["Fax"]).Value ;
				
				if(_config.InformationForReportToolConfigItems.ContainsKey("Web"))
					_web = ((InformationForReportToolConfigItem)_config.InformationForReportToolConfigItems["Web"]).Value ;

				if(_config.InformationForReportToolConfigItems.ContainsKey("Email"))
					_email = ((InformationForReportToolConfigItem)_config.InformationForReportToolConfigItems["Email"]).Value ;
				
				if(_config.InformationForReportToolConfigItems.ContainsKey("ImageName"))
					_imageName = ((InformationForReportToolConfigItem)_config.InformationForReportToolConfigItems["ImageName"]).Value ;

				if(_config.InformationForReportToolConfigItems.ContainsKey("ImageHeight"))
					_imageHeight = ((InformationForReportToolConfigItem)_config.InformationForReportToolConfigItems["ImageHeight"]).Value ;
				
				if(_config.InformationForReportToolConfigItems.ContainsKey("ImageWidth"))
					_imageWidth = ((InformationForReportToolConfigItem)_config.InformationForReportToolConfigItems["ImageWidth"]).Value ;
				
			}
		}

		public string  CompanyName 
		{ 
			get{return _companyName;}
		}

		public string Address 
		{
			get {return _address;}
		}

		public string Fax
		{
			get {return _fax;}
		}

		public string Phone
		{
			get {return _phone;}
		}

		public string Web
		{
			get {return _web;}
		}

		public string Email
		{
			get {return _email;}
		}

		public string ImageName 
		{ 
			get{ return _imageName;}
			// Setting an image value changes the shared instance, so every later GetSysInfo caller
			// sees it.
			set {_imageName = value ;}
		}

		public string ImageWidth
		{
			get{return _imageWidth;}
			set {_imageWidth = value ;}
		}
		
		public string ImageHeight
		{
			get{return _imageHeight;} 
			set {_imageHeight = value ;}
		}


		public static SysInfo GetSysInfo()
		{
			// Built on the first call; later calls return that instance, so configuration read
			// after the first call is not picked up.
			if (_system == null)
			{
				_system = new SysInfo();
			}

			return _system;
		}

		

	}
}

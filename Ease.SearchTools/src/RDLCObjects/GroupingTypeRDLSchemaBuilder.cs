/*
 * Builds objects of the RDL 2008 schema classes from the search tool's own report settings:
 * groupings, filters, actions, drillthroughs, sorts, visibility, report-item wrappers, textboxes
 * and styles. Each builder does its work in the constructor. It exposes the result through a
 * property and a Created flag, which callers check before using the result. Several builders
 * collect values and their element kinds into two parallel lists, adding an element only when its
 * source is non-blank, then copy both into the schema object's Items and ItemsElementName arrays
 * so entry i of one names entry i of the other. The grouping builder calls the filter builder once
 * per filter, the action builder calls the drillthrough builder, and the grouping and textbox
 * builders take generated names from CurrentReporContext.GetNextNo().
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Globalization;

namespace Ease.SearchTools.RDLCObjects
{
		internal class GroupingTypeRDLSchemaBuilder
		{
			/// <summary>
			/// The schema object that CreateGrouping fills in place; GroupingType returns this same
			/// instance.
			/// </summary>
			private Rdl.GroupingType _grouping = new Rdl.GroupingType();
			/// <summary>
			/// Set only when CreateGrouping copies the lists into Items; GroupingType is non-null
			/// even while this stays false.
			/// </summary>
			private bool _groupingCreated = false;
			
			/// <summary>
			/// These inputs start empty and are checked with Trim, so a blank value means the
			/// element is left out, while a null one would make CreateGrouping throw
			/// NullReferenceException.
			/// </summary>
			private string _dataCollectionName = string.Empty;
			private string _dataElementName = string.Empty;
			private Filters _filters = null;
			/// <summary>
			/// Always written, with Output as its starting value.
			/// </summary>
			private Rdl.GroupingTypeDataElementOutput _dataElementOutput = Rdl.GroupingTypeDataElementOutput.Output;
			private string _label = string.Empty;
			private bool _pageBreakAtEnd = false;
			private bool _pageBreakAtStart = false;
			private string _parent  = string.Empty;
			/// <summary>
			/// Holds the group expressions passed to CreateGroupExpressions; each constructor puts
			/// exactly one entry in it.
			/// </summary>
			private System.Collections.Generic.List<string> _expressions = null;
			
			/// <summary>
			/// Row and column groups get no parent and no label, so CreateGrouping omits both
			/// elements; the column's expression and filters become the single group expression and
			/// the filter list.
			/// </summary>
			internal GroupingTypeRDLSchemaBuilder(GroupTypeRowColumn column)
			{
				try
				{
					_parent = string.Empty;
					_label = string.Empty;
					_expressions = new System.Collections.Generic.List<string>();
					_expressions.Add(column.Expression);
					_filters = column.Filters;
					CreateGrouping();
				}
				catch(Exception exp)
				{
					_groupingCreated = false;
					// Any failure is rethrown with the same message and the original as
					// InnerException, including a NullReferenceException from a null input;
					// because the constructor throws, the caller never receives this builder.
					throw new Exception(exp.Message, exp);
				}
			}
			
			/// <summary>
			/// Chart groups also carry ParentGroup and Label. A null value in either makes the Trim
			/// in CreateGrouping throw, and the catch below rewraps it.
			/// </summary>
			internal GroupingTypeRDLSchemaBuilder(ChartGroup group)
			{
				try
				{
					_parent = group.ParentGroup;  
					_label = group.Label;
					_expressions = new System.Collections.Generic.List<string>();
					_expressions.Add(group.Expression);
					_filters = group.Filters;
					CreateGrouping();
				}
				catch(Exception exp)
				{
					_groupingCreated = false;
					throw new Exception(exp.Message, exp);
				}
			}
			
			/// <summary>
			/// Fills _grouping from the fields a constructor has set, so it must run after them.
			/// Example: a ChartGroup with Label "Year", an empty ParentGroup and no filters yields
			/// five entries in this order: DataElementOutput, GroupExpressions, Label,
			/// PageBreakAtEnd, PageBreakAtStart.
			/// </summary>
			private void CreateGrouping()
			{
				System.Collections.Generic.List<object> groupingLimbs = new System.Collections.Generic.List<object>();
				System.Collections.Generic.List<Rdl.ItemsChoiceType17> typesList = new System.Collections.Generic.List<Rdl.ItemsChoiceType17>();
				
				// The name is built from CurrentReporContext.GetNextNo(), e.g. "GroupType_7" when
				// it returns 7.
				_grouping.Name = "GroupType_" + CurrentReporContext.GetNextNo().ToString();
				
				//customproperties
				Rdl.CustomPropertiesType customProperties = CreateCustomProperties();
				if(customProperties != null)
				{
					typesList.Add(Rdl.ItemsChoiceType17.CustomProperties);
					groupingLimbs.Add(customProperties);
				}
				
				//datacollectionname
				if(!_dataCollectionName.Trim().Equals(string.Empty))
				{
					typesList.Add(Rdl.ItemsChoiceType17.DataCollectionName);
					groupingLimbs.Add(_dataCollectionName);
				}
				
				//dataelementName
				if(!_dataElementName.Trim().Equals(string.Empty))
				{
					typesList.Add(Rdl.ItemsChoiceType17.DataElementName);
					groupingLimbs.Add(_dataElementName);
				}
				
				//dataelementoutput
				typesList.Add(Rdl.ItemsChoiceType17.DataElementOutput);
				groupingLimbs.Add(_dataElementOutput);
				
				//filters
				Rdl.FiltersType filters = CreateFilters(_filters);
				// CreateFilters returns null when the Filters collection is null or empty, and
				// then no Filters element is written.
				if(filters != null)
				{
					typesList.Add(Rdl.ItemsChoiceType17.Filters);
					groupingLimbs.Add(filters);
				}
				
				//group expression
				Rdl.GroupExpressionsType groupExpressions = CreateGroupExpressions(_expressions);
				if(groupExpressions != null)
				{
					typesList.Add(Rdl.ItemsChoiceType17.GroupExpressions);
					groupingLimbs.Add(groupExpressions);
				}
				
				//lable
				if(!_label.Trim().Equals(string.Empty))
				{
					typesList.Add(Rdl.ItemsChoiceType17.Label);
					groupingLimbs.Add(_label);
				}
				
				//pageBreakAtEnd
				typesList.Add(Rdl.ItemsChoiceType17.PageBreakAtEnd);
				groupingLimbs.Add(_pageBreakAtEnd);
				
				//pageBreakAtStart
				typesList.Add(Rdl.ItemsChoiceType17.PageBreakAtStart);
				groupingLimbs.Add(_pageBreakAtStart);
				
				//parent
				if(!_parent.Trim().Equals(string.Empty))
				{
					typesList.Add(Rdl.ItemsChoiceType17.Parent);
					groupingLimbs.Add(_parent);
				}
				
				// Every branch above adds to both lists together, so their counts match; the copy
				// keeps their order and pairs each value with its element kind by index.
				if(typesList != null && typesList.Count > 0 
				   && groupingLimbs != null && groupingLimbs.Count > 0
				   && typesList.Count == groupingLimbs.Count)
				{
					_grouping.Items =  new object[groupingLimbs.Count];
					_grouping.ItemsElementName = new Rdl.ItemsChoiceType17[typesList.Count];
					
					for(int indx=0; indx < typesList.Count; indx++)
					{
						_grouping.Items[indx] = groupingLimbs[indx];
						_grouping.ItemsElementName[indx] = typesList[indx];
					}
					
					_groupingCreated = true;
				}
			}
			
			private void CreateGrouping(GroupTypeRowColumn column)
			{

			}

			
			private Rdl.CustomPropertiesType CreateCustomProperties()
			{
				
				return null;
			}
			
			/// <summary>
			/// Makes one FilterType slot per filter through FilterTypeRDLSchemaBuilder, so the
			/// array has the same length and order as the input collection; e.g. three filters give
			/// a three-slot array.
			/// </summary>
			private Rdl.FiltersType CreateFilters(Filters filters)
			{
				Rdl.FiltersType filtersType = null;
				if(filters != null && filters.Count > 0)
				{
					filtersType = new Rdl.FiltersType();
					filtersType.Filter = new Rdl.FilterType[filters.Count];
					
					for(int indx = 0; indx < filters.Count; indx++)
					{
						FilterTypeRDLSchemaBuilder filter = new FilterTypeRDLSchemaBuilder(filters[indx]);
						if(filter.FilterTypeCreated)
						{
							filtersType.Filter[indx] = filter.FilterType;
						}	
					}
				}
				
				return filtersType;
			}
			
			/// <summary>
			/// Copies each expression string, in order, into a new array of the same length; an
			/// empty list gives an empty array rather than null, and a null list throws.
			/// </summary>
			private Rdl.GroupExpressionsType CreateGroupExpressions(System.Collections.Generic.List<string> expressions)
			{
				Rdl.GroupExpressionsType exprs = new Rdl.GroupExpressionsType();
				exprs.GroupExpression = new string[expressions.Count];
				for(int indx =0; indx < expressions.Count; indx++)
					exprs.GroupExpression[indx] = expressions[indx];
				return exprs;
			}
			
			/// <summary>
			/// Check this before using GroupingType, which returns the object whether or not it was
			/// filled.
			/// </summary>
			public bool GroupingTypeCreated
			{
				get
				{
					return _groupingCreated;
				}
			}
			
			public Rdl.GroupingType GroupingType
			{
				get
				{
					return _grouping;
				}
			}
		}
		
		/// <summary>
		/// Builds one CustomPropertyType with a Name and a Value, each included only when it is
		/// non-blank after Trim.
		/// </summary>
		internal class CustomPropertyTypeRDLSchemaBuilder
		{			
			public bool CustomPropertyCreated
			{
				get
				{
					return _customPropertyCreated;
				}
			}
			
			public Rdl.CustomPropertyType CustomPropertyType
			{
				get
				{
					return _customProperty;
				}
			}
			
			/// <summary>
			/// Created by CreateCustomProperty even when both inputs are blank; in that case its
			/// Items stay unset and CustomPropertyCreated stays false.
			/// </summary>
			private Rdl.CustomPropertyType _customProperty = null;
			private bool _customPropertyCreated = false;
			
			private string _name = string.Empty;
			private string _value = string.Empty;
			
			/// <summary>
			/// A null name or value makes the Trim calls in CreateCustomProperty throw
			/// NullReferenceException.
			/// </summary>
			internal CustomPropertyTypeRDLSchemaBuilder(string name, string value)
			{
				_name = name;
				_value = value;
				CreateCustomProperty();
			}
			
			private void CreateCustomProperty()
			{
				_customProperty = new Rdl.CustomPropertyType();
				System.Collections.Generic.List<object> limbs = new System.Collections.Generic.List<object>();
				System.Collections.Generic.List<Rdl.ItemsChoiceType10> types = new System.Collections.Generic.List<Rdl.ItemsChoiceType10>();
				
				if(!_name.Trim().Equals(string.Empty))
				{
					limbs.Add(_name);
					types.Add(Rdl.ItemsChoiceType10.Name);
				}
				
				// Name is added before Value, so when both are present Items holds them in that
				// order.
				if(!_value.Trim().Equals(string.Empty))
				{
					limbs.Add(_value);
					types.Add(Rdl.ItemsChoiceType10.Value);
				}
				
				if(limbs !=null && limbs.Count > 0 && 
				   types != null && types.Count > 0
				   && types.Count == limbs.Count)
				{
					_customProperty.Items = new object[limbs.Count];
					_customProperty.ItemsElementName = new Rdl.ItemsChoiceType10[types.Count];
					
					for(int indx = 0; indx < types.Count; indx++)
					{
						_customProperty.Items[indx] = limbs[indx];
						_customProperty.ItemsElementName[indx] = types[indx];
					}
					
					_customPropertyCreated = true;
				}					
			}
		}
		
	/// <summary>
	/// Turns one Filter into a FilterType whose Items hold the filter expression, the filter values
	/// and the operator, in that order.
	/// </summary>
	internal class FilterTypeRDLSchemaBuilder
		{
			private bool _filterTypeCreated = false;
			
			private Rdl.FilterType _filterType = null;
			
			internal FilterTypeRDLSchemaBuilder(Filter filter)
			{
				// A null filter leaves FilterType null and FilterTypeCreated false.
				if(filter != null)
				{
					Rdl.FilterValuesType filterValueType = new Rdl.FilterValuesType();
                    filterValueType.FilterValue = filter.FilterValue;
						
					_filterType = new Rdl.FilterType();
					// The operator is matched by name: filter.Operator.ToString() must equal a
					// member name of Rdl.FilterTypeOperator, or Enum.Parse throws
					// ArgumentException and the builder is not constructed.
					_filterType.Items = new object[]{filter.FilterExpression, filterValueType, System.Enum.Parse(typeof(Rdl.FilterTypeOperator), filter.Operator.ToString())};
					_filterTypeCreated = true;
				}
			}
			
			public bool FilterTypeCreated
			{
				get
				{
					return _filterTypeCreated;
				}
			}
			
			public Rdl.FilterType FilterType
			{
				get
				{
					return _filterType;
				}
			}
			
		}
		
	/// <summary>
	/// Builds an ActionType from the bookmark link, hyperlink and label fields and from a
	/// drillthrough made by DrillthroughTypeRDLSchemaBuilder.
	/// </summary>
	internal class ActionTypeRDLSchemaBuilder
		{
			private bool _actionTypeCreated = false;
			
			private Rdl.ActionType _actionType = null;
			
			private string _bookMarkLink = string.Empty;
			private string _hyperlink = string.Empty;
			private string _label = string.Empty;
			
			
			
			/// <summary>
			/// The constructor does all the work, so CreateActionType reads the fields above with
			/// the values they hold at construction.
			/// </summary>
			internal ActionTypeRDLSchemaBuilder()
			{
				CreateActionType();
			}
			
			public bool ActionTypeCreated
			{
				get
				{
					return _actionTypeCreated;
				}
			}
			
			public Rdl.ActionType ActionType
			{
				get
				{
					return _actionType;
				}
			}

			/// <summary>
			/// Any exception inside is swallowed, including one rethrown by the drillthrough
			/// builder. ActionTypeCreated then stays false, while ActionType may already hold a
			/// new, partly filled object.
			/// </summary>
			private void CreateActionType()
			{
				System.Collections.Generic.List<object> limbs = new System.Collections.Generic.List<object>();
				System.Collections.Generic.List<Rdl.ItemsChoiceType8> types = new System.Collections.Generic.List<Rdl.ItemsChoiceType8>();
				
				try
				{
					_actionType = new Rdl.ActionType();
					
					if(!_bookMarkLink.Trim().Equals(string.Empty))
					{
						types.Add(Rdl.ItemsChoiceType8.BookmarkLink);
						limbs.Add(_bookMarkLink);
					}
					
					if(!_hyperlink.Trim().Equals(string.Empty))
					{
						types.Add(Rdl.ItemsChoiceType8.Hyperlink);
						limbs.Add(_hyperlink);
					}	
					
					if(!_label.Trim().Equals(string.Empty))
					{
						types.Add(Rdl.ItemsChoiceType8.Label);
						limbs.Add(_label);
					}
					
					// Each call makes a new DrillthroughTypeRDLSchemaBuilder; its entry is added
					// only if that builder reports success, which keeps the two lists the same
					// length.
					DrillthroughTypeRDLSchemaBuilder drillThroughBuilder = new DrillthroughTypeRDLSchemaBuilder();
					if(drillThroughBuilder.DrillThroughCreated)
					{
						types.Add(Rdl.ItemsChoiceType8.Drillthrough);
						limbs.Add(drillThroughBuilder.DrillThrough);
					}
								
					if(types !=null && types.Count > 0 && limbs != null && limbs.Count > 0
					   && types.Count == limbs.Count)
					{
						_actionType.Items = new object[limbs.Count];
						_actionType.ItemsElementName = new Rdl.ItemsChoiceType8[types.Count];
						
						for(int indx =0; indx < types.Count; indx ++)
						{
							_actionType.Items[indx] = limbs[indx];
							_actionType.ItemsElementName[indx] = types[indx];
						}
						
						_actionTypeCreated = true;
					}
				}
				catch(Exception)
				{
					
				}
			}

		}
		
		/// <summary>
		/// Builds a DrillthroughType from a bookmark link, a report name and parameters, adding
		/// each one only when it is present.
		/// </summary>
		internal class DrillthroughTypeRDLSchemaBuilder
		{
			private bool _drillThroughCreated = false;
			
			private Rdl.DrillthroughType _drillThrough = null;
			
			private string _bookMarkLink = string.Empty;
			private string _reportName = string.Empty;
			private string _label = string.Empty;
			private Rdl.ParametersType _parameters = null;
			
		
			
			/// <summary>
			/// CreateParamets must run first, because CreateDrillthroughType reads _parameters to
			/// decide whether to add a Parameters element.
			/// </summary>
			internal DrillthroughTypeRDLSchemaBuilder()
			{
				CreateParamets();
				CreateDrillthroughType();
			}
			
			public bool DrillThroughCreated
			{
				get
				{
					return _drillThroughCreated;
				}
			}
			
			public Rdl.DrillthroughType DrillThrough
			{
				get
				{
					return _drillThrough;
				}
			}
			
			private void CreateDrillthroughType()
			{
				
				System.Collections.Generic.List<object> limbs = new System.Collections.Generic.List<object>();
				System.Collections.Generic.List<Rdl.ItemsChoiceType7> types = new System.Collections.Generic.List<Rdl.ItemsChoiceType7>();

				// Created before the try block, so DrillThrough returns a non-null object even
				// when DrillThroughCreated is false.
				_drillThrough = new Rdl.DrillthroughType();
				
				try
				{
					if(!_bookMarkLink.Trim().Equals(string.Empty))
					{
						types.Add(Rdl.ItemsChoiceType7.BookmarkLink);
						limbs.Add(_bookMarkLink);
					}
					
					if(!_reportName.Trim().Equals(string.Empty))
					{
						types.Add(Rdl.ItemsChoiceType7.ReportName);
						limbs.Add(_reportName);
					}
					
					if(_parameters != null)
					{
						types.Add(Rdl.ItemsChoiceType7.Parameters);
						limbs.Add(_parameters);
					}
					
					if(types != null && types.Count > 0 && limbs != null && limbs.Count > 0 && types.Count == limbs.Count)
					{
						_drillThrough.Items = new object[limbs.Count];
						_drillThrough.ItemsElementName = new Rdl.ItemsChoiceType7[types.Count];
						for(int indx =0; indx < types.Count; indx++)
						{	
							_drillThrough.Items[indx] = limbs[indx];
							_drillThrough.ItemsElementName[indx] = types[indx];
						}
						
						_drillThroughCreated = true;
					}
				}
				catch(Exception exp)
				{
					// Failures here propagate with the same message and the original as
					// InnerException; the ActionTypeRDLSchemaBuilder that calls this swallows
					// them.
					throw new Exception(exp.Message, exp);
				}
			}

			
			private void CreateParamets()
			{
				_parameters = null;
			}

		}
		
		/// <summary>
		/// Builds one SortByType whose Items hold the direction first and the sort expression
		/// second.
		/// </summary>
		internal class SortByTypeRDLSchemaBuilder
		{
			private bool _sortByTypeDirectionCreated = false;
			private Rdl.SortByType _sortType = null;
			
			/// <summary>
			/// A blank field name leaves SortType null and the flag false; a null one throws
			/// NullReferenceException from Trim.
			/// </summary>
			internal SortByTypeRDLSchemaBuilder(string fieldName, Rdl.SortByTypeDirection direction)
			{
				if(!fieldName.Trim().Equals(string.Empty))
				{
					_sortType = new Rdl.SortByType();
					_sortType.Items = new object[] {direction, fieldName};
					_sortByTypeDirectionCreated = true;
				}				
			}
			
			internal SortByTypeRDLSchemaBuilder(Sorting sort)
			{
				// No sort is built when the expression is blank or the direction is
				// OrderByEnum.None.
				if(!(sort.Expression.Trim().Equals(string.Empty) || sort.OrderDirection == Ease.SearchTools.Objects.OrderByEnum.None))
				{
					_sortType = new Rdl.SortByType();
					// Ascending maps to Ascending and every other non-None value maps to
					// Descending; e.g. Expression "Name" with Ascending gives Items {Ascending,
					// "Name"}.
					_sortType.Items = new object[] {(sort.OrderDirection == Ease.SearchTools.Objects.OrderByEnum.Ascending? Rdl.SortByTypeDirection.Ascending: Rdl.SortByTypeDirection.Descending), sort.Expression};
					_sortByTypeDirectionCreated = true;
				}
			}
			
			public bool SortByTypeDirectionCreated
			{
				get
				{
					return _sortByTypeDirectionCreated;
				}
			}
			
			public Rdl.SortByType SortType
			{
				get
				{
					return _sortType;
				}
			}
		}
		
		/// <summary>
		/// Builds a VisibilityType from a hidden expression and a toggle item name, keeping each
		/// one only when it is non-blank.
		/// </summary>
		internal class VisibilityRDLSchemaBuilder
		{
			private bool _visibilityCreated = false;
			private Rdl.VisibilityType _visibility = null;
			
			
			internal VisibilityRDLSchemaBuilder(string hidden, string toggleItem)
			{
				// Nothing is built when both strings are blank, and a null argument throws from
				// Trim.
				if(!(hidden.Trim().Equals(string.Empty) && toggleItem.Trim().Equals(string.Empty)))
				{
					System.Collections.Generic.List<object> limbs = new System.Collections.Generic.List<object>();
					System.Collections.Generic.List<Rdl.ItemsChoiceType9> types = new System.Collections.Generic.List<Rdl.ItemsChoiceType9>();
					
					// Example: hidden "true" with toggleItem "" gives one item, Hidden; when both
					// are non-blank the items are Hidden then ToggleItem.
					if(!hidden.Trim().Equals(string.Empty))
					{
						limbs.Add(hidden);
						types.Add(Rdl.ItemsChoiceType9.Hidden);
					}
					
					if(!toggleItem.Trim().Equals(string.Empty))
					{
						limbs.Add(toggleItem);
						types.Add(Rdl.ItemsChoiceType9.ToggleItem);
					}
					
					if(types != null && types.Count > 0 && limbs != null && limbs.Count > 0
					   &&types.Count == limbs.Count)
					{
						_visibility = new Rdl.VisibilityType();
						_visibility.Items = new object[limbs.Count];
						_visibility.ItemsElementName = new Rdl.ItemsChoiceType9[types.Count];
						
						for(int indx =0; indx < types.Count; ++indx)
						{
							_visibility.Items[indx] = limbs[indx];
							_visibility.ItemsElementName[indx] = types[indx];
						}
						
						_visibilityCreated = true;
					}
					
				}
			}
			
			public bool VisibilityCreated
			{
				get
				{
					return _visibilityCreated;
				}
			}
			
			public Rdl.VisibilityType Visibility
			{
				get
				{
					return _visibility;
				}
			}

		}
		
		/// <summary>
		/// Wraps exactly one report item in a ReportItemsType, with one constructor for each item
		/// kind.
		/// </summary>
		internal class ReportItemRDLSchemaBuilder
		{
			
			private bool _reportItemCreated = false;
			private Rdl.ReportItemsType _rptItem = null;
			
			/// <summary>
			/// In every constructor a null item leaves ReportItem null and ReportItemCreated false.
			/// </summary>
			internal ReportItemRDLSchemaBuilder(Rdl.TextboxType textbox)
			{
				if(textbox != null)
				{
					_rptItem = new Rdl.ReportItemsType();
					_rptItem.Items = new object[]{textbox};
					_reportItemCreated = true;
				}
			}
			
			internal ReportItemRDLSchemaBuilder(Rdl.MatrixType matrix)
			{
				if(matrix != null)
				{
					_rptItem = new Rdl.ReportItemsType();
					_rptItem.Items = new object[]{matrix};
					_reportItemCreated = true;
				}
			}
			
			internal ReportItemRDLSchemaBuilder(Rdl.TableType table)
			{
				if(table != null)
				{
					_rptItem = new Rdl.ReportItemsType();
					_rptItem.Items = new object[]{table};
					_reportItemCreated = true;
				}
			}
			
			internal ReportItemRDLSchemaBuilder(Rdl.LineType line)
			{
				if(line != null)
				{
					_rptItem = new Rdl.ReportItemsType();
					_rptItem.Items = new object[]{line};
					_reportItemCreated = true;
				}
			}
			
			internal ReportItemRDLSchemaBuilder(Rdl.ImageType image)
			{
				if(image != null)
				{
					_rptItem = new Rdl.ReportItemsType();
					_rptItem.Items = new object[]{image};
					_reportItemCreated = true;
				}
			}
			
			internal ReportItemRDLSchemaBuilder(Rdl.ChartType chart)
			{
				if(chart != null)
				{
					_rptItem = new Rdl.ReportItemsType();
					_rptItem.Items = new object[]{chart};
					_reportItemCreated = true;
				}
			}
			
			internal ReportItemRDLSchemaBuilder(Rdl.ListType list)
			{
				if(list != null)
				{
					_rptItem = new Rdl.ReportItemsType();
					_rptItem.Items = new object[]{list};
					_reportItemCreated = true;
				}
			}
			
			internal ReportItemRDLSchemaBuilder(Rdl.RectangleType rectangle)
			{
				if(rectangle != null)
				{
					_rptItem = new Rdl.ReportItemsType();
					_rptItem.Items = new object[]{rectangle};
					_reportItemCreated = true;
				}
			}
			
			internal ReportItemRDLSchemaBuilder(Rdl.SubreportType subreport)
			{
				if(subreport != null)
				{
					_rptItem = new Rdl.ReportItemsType();
					_rptItem.Items = new object[]{subreport};
					_reportItemCreated = true;
				}
			}
			
			internal ReportItemRDLSchemaBuilder(Rdl.CustomReportItemType customReportItemType)
			{
				if(customReportItemType != null)
				{
					_rptItem = new Rdl.ReportItemsType();
					_rptItem.Items = new object[]{customReportItemType};
					_reportItemCreated = true;
				}
			}
			
			public Rdl.ReportItemsType ReportItem
			{
				get
				{
					return _rptItem;
				}
			}
			
			public bool ReportItemCreated
			{
				get
				{
					return _reportItemCreated;
				}
			}
		}

		/// <summary>
		/// Builds a named TextboxType whose Value is the given expression and whose CanGrow is
		/// always true.
		/// </summary>
		internal class TextBoxTypeRDLSchemaBuilder
		{
			private bool _textBoxCreated = false;
			private Rdl.TextboxType _textBox = null;

			internal TextBoxTypeRDLSchemaBuilder(string expression, Rdl.StyleType style)
			{
				_textBox = new Rdl.TextboxType();
				
				
				// Gives e.g. "Textbox_12" when GetNextNo returns 12.
				_textBox.Name = "Textbox_" + CurrentReporContext.GetNextNo().ToString();
				
				// Items and ItemsElementName are matching literals, so a change to one array needs
				// the same change at the same position in the other.
				_textBox.Items = new object[]{expression, true, style};
				_textBox.ItemsElementName = new Rdl.ItemsChoiceType14[] {Rdl.ItemsChoiceType14.Value, Rdl.ItemsChoiceType14.CanGrow, Rdl.ItemsChoiceType14.Style};
				_textBoxCreated = true;
			}
			
			internal TextBoxTypeRDLSchemaBuilder(string expression, Rdl.StyleType style, string hideDuplicate)
			{
				_textBox = new Rdl.TextboxType();

				_textBox.Name = "Textbox_" + CurrentReporContext.GetNextNo().ToString();
				
				// hideDuplicate is passed through unchanged as the HideDuplicates value, placed
				// after Style.
				_textBox.Items = new object[]{expression, true, style, hideDuplicate};
				_textBox.ItemsElementName = new Rdl.ItemsChoiceType14[] {Rdl.ItemsChoiceType14.Value, Rdl.ItemsChoiceType14.CanGrow, Rdl.ItemsChoiceType14.Style, Rdl.ItemsChoiceType14.HideDuplicates};
				_textBoxCreated = true;
			}
			
			/// <summary>
			/// Adds position, size and ZIndex: the top, left, height and width strings come ahead
			/// of the value, giving eight items.
			/// </summary>
			internal TextBoxTypeRDLSchemaBuilder(string expression, Rdl.StyleType style, string top, string left, string height, string width, uint zindex)
			{
				_textBox = new Rdl.TextboxType();
				
				_textBox.Name = "Textbox_" + CurrentReporContext.GetNextNo().ToString();
							
				// zindex is already a uint, so Convert.ToUInt32 returns the same value.
				_textBox.Items = new object[]{top,left, height, width, expression, true, style, Convert.ToUInt32(zindex)};
				_textBox.ItemsElementName = new Rdl.ItemsChoiceType14[] {Rdl.ItemsChoiceType14.Top, Rdl.ItemsChoiceType14.Left, Rdl.ItemsChoiceType14.Height, Rdl.ItemsChoiceType14.Width, Rdl.ItemsChoiceType14.Value, Rdl.ItemsChoiceType14.CanGrow, Rdl.ItemsChoiceType14.Style, Rdl.ItemsChoiceType14.ZIndex};
				_textBoxCreated = true;
			}
			
			public Rdl.TextboxType TextBox
			{
				get
				{
					return _textBox;
				}
			}
			
			 public bool TextBoxCreated
			{
				get
				{
					return _textBoxCreated;
				}
			}
		}
		
		/// <summary>
		/// Converts the tool's Style into an RDL StyleType, and also supplies ready-made header,
		/// detail and font styles.
		/// </summary>
		internal class StyleTypeRDLSchemaBuilder
		{
			private bool _styleTypeCreated = false;
			private Rdl.StyleType _styleType = null;
			
			/// <summary>
			/// A null style leaves StyleType null and StyleTypeCreated false.
			/// </summary>
			internal StyleTypeRDLSchemaBuilder(Style style)
			{
				if(style != null)
				{
					// Numbers are formatted with InvariantCulture, so the decimal separator is
					// always '.'. For example, PaddingTop 0.5 gives "0.5cm" and BorderWidth 1
					// gives "1pt"; FontSize is written with no unit added.
					_styleType = new Rdl.StyleType();
					
					// This list has 17 entries, and each one lines up with the element name at the
					// same position in ItemsElementName below. A padding value of zero or less is
					// replaced by 0.02, so a PaddingLeft of 0 is written as "0.02cm". The format
					// entry is null when FormatString is empty, and style.FormatString must not be
					// null.
					_styleType.Items = new object[]{style.BackGroundColor, CreateBorderColorStyleWidth(style.BorderColor),
						CreateBorderColorStyleWidth(style.BorderStyle), style.FontName, string.Format(CultureInfo.InvariantCulture, "{0}", style.FontSize), 
						style.FontWeight, style.FontStyle, style.TextAlign, style.VerticalAlign, style.TxtDecoration,
						string.Format(CultureInfo.InvariantCulture, "{0}cm", (style.PaddingLeft > 0 ? style.PaddingLeft : 0.02)), string.Format(CultureInfo.InvariantCulture, "{0}cm",(style.PaddingTop > 0 ? style.PaddingTop : 0.02)),
						string.Format(CultureInfo.InvariantCulture, "{0}cm",(style.PaddingRight > 0 ? style.PaddingRight : 0.02)), string.Format(CultureInfo.InvariantCulture, "{0}cm",(style.PaddingBottom > 0 ? style.PaddingBottom: 0.02)),
						CreateBorderColorStyleWidth(string.Format(CultureInfo.InvariantCulture, "{0}pt",style.BorderWidth)),style.ForeColor, (!style.FormatString.Equals(string.Empty))?style.FormatString:null}; 
						
					_styleType.ItemsElementName = new Rdl.ItemsChoiceType5[] {Rdl.ItemsChoiceType5.BackgroundColor, Rdl.ItemsChoiceType5.BorderColor, Rdl.ItemsChoiceType5.BorderStyle,
					Rdl.ItemsChoiceType5.FontFamily, Rdl.ItemsChoiceType5.FontSize, Rdl.ItemsChoiceType5.FontWeight, Rdl.ItemsChoiceType5.FontStyle, Rdl.ItemsChoiceType5.TextAlign, 
					Rdl.ItemsChoiceType5.VerticalAlign, Rdl.ItemsChoiceType5.TextDecoration,Rdl.ItemsChoiceType5.PaddingLeft,
					Rdl.ItemsChoiceType5.PaddingTop,Rdl.ItemsChoiceType5.PaddingRight, Rdl.ItemsChoiceType5.PaddingBottom,Rdl.ItemsChoiceType5.BorderWidth,
					Rdl.ItemsChoiceType5.Color, Rdl.ItemsChoiceType5.Format};
					
					_styleTypeCreated =  true;
				}
			}
			
			/// <summary>
			/// Fixed header look: a light fill, a solid 0.5pt border, Tahoma 8pt, centered and
			/// middle aligned text in black. That makes nine items, with no FontWeight or Format.
			/// </summary>
			internal static Rdl.StyleType CreateDefaultHeaderStyle()
			{
				Rdl.StyleType styleType = new Rdl.StyleType();
				styleType.Items = new object[]{"#DAE9F3", CreateBorderColorStyleWidth("#74A4D4"), CreateBorderColorStyleWidth("Solid"),
					"Tahoma", "8pt",  "Center", "Middle", 
					 CreateBorderColorStyleWidth("0.5pt"), "Black"};
				styleType.ItemsElementName = new Rdl.ItemsChoiceType5[] { Rdl.ItemsChoiceType5.BackgroundColor, Rdl.ItemsChoiceType5.BorderColor, Rdl.ItemsChoiceType5.BorderStyle,
					Rdl.ItemsChoiceType5.FontFamily, Rdl.ItemsChoiceType5.FontSize, Rdl.ItemsChoiceType5.TextAlign, Rdl.ItemsChoiceType5.VerticalAlign,
					Rdl.ItemsChoiceType5.BorderWidth, Rdl.ItemsChoiceType5.Color};
					
				return styleType;
			}

			/// <summary>
			/// Fixed detail look with the same border and font as the header but no fill, text
			/// color or horizontal alignment, six items in all.
			/// </summary>
			internal static Rdl.StyleType CreateDefaultDetailStyle()
			{
				Rdl.StyleType styleType = new Rdl.StyleType();
				styleType.Items = new object[]{CreateBorderColorStyleWidth("#74A4D4"), CreateBorderColorStyleWidth("Solid"),
				 "Tahoma", "8pt",  "Middle", 
					 CreateBorderColorStyleWidth("0.5pt")};
				styleType.ItemsElementName = new Rdl.ItemsChoiceType5[] {  Rdl.ItemsChoiceType5.BorderColor, Rdl.ItemsChoiceType5.BorderStyle,
					Rdl.ItemsChoiceType5.FontFamily, Rdl.ItemsChoiceType5.FontSize, Rdl.ItemsChoiceType5.VerticalAlign,
					Rdl.ItemsChoiceType5.BorderWidth};
					
				return styleType;
			}
			
			/// <summary>
			/// Writes the six given values plus a fixed PaddingLeft of "0.05in" between
			/// TextDecoration and TextAlign; the arguments are stored as given, without checks.
			/// </summary>
			internal static Rdl.StyleType CreateStyle(string FontFamily, string FontSize, string FontWeight, string FontStyle, 
				string TextDecoration, string TextAlignment)
			{
				Rdl.StyleType styleType = new Rdl.StyleType();
				
				styleType.Items = new object[]{FontFamily, FontSize, FontWeight, FontStyle, TextDecoration, "0.05in", TextAlignment};
				styleType.ItemsElementName = new Rdl.ItemsChoiceType5[] {Rdl.ItemsChoiceType5.FontFamily, Rdl.ItemsChoiceType5.FontSize, Rdl.ItemsChoiceType5.FontWeight, Rdl.ItemsChoiceType5.FontStyle, Rdl.ItemsChoiceType5.TextDecoration, 
					Rdl.ItemsChoiceType5.PaddingLeft, Rdl.ItemsChoiceType5.TextAlign};
					
				return styleType;
			}

			
			/// <summary>
			/// Returns null unless a non-null Style was passed to the constructor.
			/// </summary>
			public Rdl.StyleType StyleType
			{
				get
				{
					return _styleType;
				}
			}

			public bool StyleTypeCreated
			{
				get
				{
					return _styleTypeCreated;
				}
			}
			
			/// <summary>
			/// Wraps one string as the Default entry of a BorderColorStyleWidthType, with no
			/// per-side entries, so a single value serves as the border color, style or width
			/// wherever this is called.
			/// </summary>
			private static Rdl.BorderColorStyleWidthType CreateBorderColorStyleWidth(string s)
			{
				Rdl.BorderColorStyleWidthType borderColorStyleWidthType = new Rdl.BorderColorStyleWidthType();
				borderColorStyleWidthType.Items = new object[]{s};
				borderColorStyleWidthType.ItemsElementName = new Rdl.ItemsChoiceType3[]{Rdl.ItemsChoiceType3.Default};
				return borderColorStyleWidthType;
			}
		}
}

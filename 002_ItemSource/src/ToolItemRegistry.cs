/// <summary>
/// Maps string keys, each fetched through StringResourceLoader, to a pair of types and builds tool
/// strip items from those types. The static constructor fills a key-to-pair table, then builds two
/// reverse tables from item type and from host type back to the key. The Create methods turn a key
/// or a type into an instance by reflection, passing a fixed argument list. The result is then
/// either wrapped in a ToolStripItem host or returned bare as an IImageButton. GetItemName and
/// GetControlName unwrap such items and look the key up again.
/// </summary>
internal static class ToolItemRegistry
{
	/// <summary>
	/// Immutable pair holding the type used by the item-type lookups and the type used by the
	/// host-type lookups for one key.
	/// </summary>
	private sealed class TypePair
	{
		public readonly System.Type ItemType;

		public readonly System.Type HostType;

		public TypePair(System.Type itemType, System.Type hostType)
		{
			ItemType = itemType;
			HostType = hostType;
		}
	}

	/// <summary>
	/// Including NonPublic lets Activator reach non-public constructors, so registered types need
	/// not expose a public one.
	/// </summary>
	private const System.Reflection.BindingFlags ConstructorFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.CreateInstance;

	/// <summary>
	/// Forward table filled once in the static constructor and never changed afterwards; the Get
	/// and Create methods only read it.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, ToolItemRegistry.TypePair> itemsByKey;

	/// <summary>
	/// Reverse of the ItemType column. Because Add is used, every ItemType in itemsByKey must be
	/// distinct.
	/// </summary>
	private static System.Collections.Generic.Dictionary<System.Type, string> keysByItemType;

	/// <summary>
	/// Reverse of the HostType column, with the same uniqueness demand as keysByItemType.
	/// </summary>
	private static System.Collections.Generic.Dictionary<System.Type, string> keysByHostType;

	/// <summary>
	/// A duplicate key here, or a duplicate type in either reverse table, makes Add throw and fails
	/// the class's type initialization. Every later use of ToolItemRegistry then throws
	/// TypeInitializationException.
	/// </summary>
	static ToolItemRegistry()
	{
		ToolItemRegistry.itemsByKey = new System.Collections.Generic.Dictionary<string, ToolItemRegistry.TypePair>();
		// Registering the separator under both columns gives it a key in both reverse tables,
		// which GetItemName relies on for separators.
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458236), new ToolItemRegistry.TypePair(typeof(System.Windows.Forms.ToolStripSeparator), typeof(System.Windows.Forms.ToolStripSeparator)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429518), new ToolItemRegistry.TypePair(typeof(ColumnHelper), typeof(SettingsPanelEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429565), new ToolItemRegistry.TypePair(typeof(ComAccessor), typeof(TextBoxEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429556), new ToolItemRegistry.TypePair(typeof(SettingsAccessor), typeof(ListEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429537), new ToolItemRegistry.TypePair(typeof(ResolverB), typeof(GridEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429452), new ToolItemRegistry.TypePair(typeof(OwnerAccessor), typeof(TreeEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458165), new ToolItemRegistry.TypePair(typeof(ResolverA), typeof(ChartEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429483), new ToolItemRegistry.TypePair(typeof(CanvasAccessor), typeof(ComboEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622454054), new ToolItemRegistry.TypePair(typeof(PrimaryCommandLocator), typeof(ButtonEditor2)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458600), new ToolItemRegistry.TypePair(typeof(HistoryAccessor), typeof(LabelEditor2)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458523), new ToolItemRegistry.TypePair(typeof(SessionAccessor), typeof(MenuEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458263), new ToolItemRegistry.TypePair(typeof(CoreServiceProvider), typeof(TabEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622450680), new ToolItemRegistry.TypePair(typeof(CowAccessor), typeof(ProgressEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458193), new ToolItemRegistry.TypePair(typeof(ImageCheckBoxControl), typeof(CalendarEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458221), new ToolItemRegistry.TypePair(typeof(CoreAccessorA), typeof(PickerEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458212), new ToolItemRegistry.TypePair(typeof(CoreAccessorB), typeof(SliderEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429908), new ToolItemRegistry.TypePair(typeof(ControllerAccessor), typeof(StatusEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429949), new ToolItemRegistry.TypePair(typeof(ShapeAccess), typeof(ScrollEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458156), new ToolItemRegistry.TypePair(typeof(ToolResolver), typeof(DockEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458570), new ToolItemRegistry.TypePair(typeof(EpkSelector), typeof(PrintEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429936), new ToolItemRegistry.TypePair(typeof(EplSelector), typeof(PreviewEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458135), new ToolItemRegistry.TypePair(typeof(ToolHostFactory), typeof(NotifyEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429855), new ToolItemRegistry.TypePair(typeof(ProfileAccessor), typeof(ImageEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458346), new ToolItemRegistry.TypePair(typeof(FileHost), typeof(FileEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429840), new ToolItemRegistry.TypePair(typeof(ItemStateAccessor), typeof(FolderEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458254), new ToolItemRegistry.TypePair(typeof(ConfigLookup), typeof(SearchEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458241), new ToolItemRegistry.TypePair(typeof(WindowLocator), typeof(FilterEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458294), new ToolItemRegistry.TypePair(typeof(ResolverC), typeof(SortEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458281), new ToolItemRegistry.TypePair(typeof(KeySelector), typeof(LayoutEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622458206), new ToolItemRegistry.TypePair(typeof(ToolFactory), typeof(ToolbarEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622436163), new ToolItemRegistry.TypePair(typeof(PreviewAccessor), typeof(GroupEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622436681), new ToolItemRegistry.TypePair(typeof(ToolbarAccessor), typeof(PanelEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429881), new ToolItemRegistry.TypePair(typeof(StateAccessor), typeof(DialogEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622455004), new ToolItemRegistry.TypePair(typeof(TertiaryCommandLocator), typeof(WizardEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622454987), new ToolItemRegistry.TypePair(typeof(SecondaryCommandLocator), typeof(TimerEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429790), new ToolItemRegistry.TypePair(typeof(CprAccessor), typeof(MarkerEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429771), new ToolItemRegistry.TypePair(typeof(SecondaryCommandProvider), typeof(StripEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429818), new ToolItemRegistry.TypePair(typeof(CptAccessor), typeof(BadgeEditor)));
		ToolItemRegistry.itemsByKey.Add(StringResourceLoader.LookupString(-622429795), new ToolItemRegistry.TypePair(typeof(PrimaryCommandProvider), typeof(ThemeEditor)));
		// The reverse tables are built only after the forward table is complete, so they hold
		// exactly one entry per registered key.
		ToolItemRegistry.keysByItemType = new System.Collections.Generic.Dictionary<System.Type, string>();
		ToolItemRegistry.keysByHostType = new System.Collections.Generic.Dictionary<System.Type, string>();
		foreach (System.Collections.Generic.KeyValuePair<string, ToolItemRegistry.TypePair> item in ToolItemRegistry.itemsByKey)
		{
			ToolItemRegistry.keysByItemType.Add(item.Value.ItemType, item.Key);
			ToolItemRegistry.keysByHostType.Add(item.Value.HostType, item.Key);
		}
	}

	/// <summary>
	/// Returns null when the type is null, when construction throws, or when the object is none of
	/// the three supported control kinds. The size argument is used only by the wrapper, not passed
	/// to the constructor.
	/// </summary>
	public static System.Windows.Forms.ToolStripItem CreateToolItem(System.Type type, EditorHost context, System.Drawing.Size size, string name, System.Drawing.Font font, System.Drawing.Image image)
	{
		// The separator is tested first and built directly, skipping reflection. For the key on
		// the separator line, CreateToolItemByKey returns a new ToolStripSeparator and ignores
		// context, name, font and image.
		if (type == typeof(System.Windows.Forms.ToolStripSeparator))
		{
			return new System.Windows.Forms.ToolStripSeparator();
		}
		if (type == null)
		{
			return null;
		}
		try
		{
			// The target type needs a constructor matching these four arguments in this order; a
			// missing one throws MissingMethodException, which the catch turns into null.
			object obj = System.Activator.CreateInstance(type, ToolItemRegistry.ConstructorFlags, null, new object[]
			{
				context,
				name,
				font,
				image
			}, null, null);
			// The first matching test wins, so an object matching more than one of these kinds
			// always gets the CheckBoxControlBase wrapper.
			CheckBoxControlBase checkBox = obj as CheckBoxControlBase;
			if (checkBox != null)
			{
				return new ControlHostItem(checkBox, size);
			}
			ImageButtonControl imageButton = obj as ImageButtonControl;
			if (imageButton != null)
			{
				return new ContentHost(imageButton, size);
			}
			ToggleButtonControl toggleButton = obj as ToggleButtonControl;
			if (toggleButton != null)
			{
				return new ControlHost(toggleButton, size);
			}
		}
		catch
		{
			// Any exception, including one thrown inside the target constructor, is swallowed here
			// and reported only as a null result.
			return null;
		}
		return null;
	}

	/// <summary>
	/// Returns null for an unknown key. A null key makes Dictionary.TryGetValue throw
	/// ArgumentNullException instead.
	/// </summary>
	public static System.Type GetItemType(string key)
	{
		ToolItemRegistry.TypePair pair;
		if (ToolItemRegistry.itemsByKey.TryGetValue(key, out pair))
		{
			return pair.ItemType;
		}
		return null;
	}

	/// <summary>
	/// Builds from the ItemType column. A null from GetItemType flows into CreateToolItem's null
	/// check and yields null.
	/// </summary>
	public static System.Windows.Forms.ToolStripItem CreateToolItemByKey(string key, EditorHost context, System.Drawing.Size size, string name, System.Drawing.Font font, System.Drawing.Image image)
	{
		return ToolItemRegistry.CreateToolItem(ToolItemRegistry.GetItemType(key), context, size, name, font, image);
	}

	/// <summary>
	/// Same lookup as GetItemType but over the HostType column, with the same null behaviour.
	/// </summary>
	public static System.Type GetHostType(string key)
	{
		ToolItemRegistry.TypePair pair;
		if (ToolItemRegistry.itemsByKey.TryGetValue(key, out pair))
		{
			return pair.HostType;
		}
		return null;
	}

	/// <summary>
	/// Identical to CreateToolItemByKey except that the HostType column chooses what is
	/// constructed.
	/// </summary>
	public static System.Windows.Forms.ToolStripItem CreateHostedToolItem(string key, EditorHost context, System.Drawing.Size size, string name, System.Drawing.Font font, System.Drawing.Image image)
	{
		return ToolItemRegistry.CreateToolItem(ToolItemRegistry.GetHostType(key), context, size, name, font, image);
	}

	/// <summary>
	/// Same construction path as CreateToolItem, but returns the control itself without a
	/// ToolStripItem wrapper, so no size is needed.
	/// </summary>
	public static IImageButton CreateItemContent(System.Type type, EditorHost context, string name, System.Drawing.Font font, System.Drawing.Image image)
	{
		// A separator has no content control, so it yields null rather than an instance.
		if (type == typeof(System.Windows.Forms.ToolStripSeparator))
		{
			return null;
		}
		if (type == null)
		{
			return null;
		}
		try
		{
			object obj = System.Activator.CreateInstance(type, ToolItemRegistry.ConstructorFlags, null, new object[]
			{
				context,
				name,
				font,
				image
			}, null, null);
			// The three kinds are tested in the same order as in CreateToolItem, so both methods
			// accept the same set of types.
			CheckBoxControlBase checkBox = obj as CheckBoxControlBase;
			if (checkBox != null)
			{
				return checkBox;
			}
			ImageButtonControl imageButton = obj as ImageButtonControl;
			if (imageButton != null)
			{
				return imageButton;
			}
			ToggleButtonControl toggleButton = obj as ToggleButtonControl;
			if (toggleButton != null)
			{
				return toggleButton;
			}
		}
		catch
		{
			return null;
		}
		return null;
	}

	/// <summary>
	/// Uses the HostType column, like CreateHostedToolItem.
	/// </summary>
	public static IImageButton CreateItemContentByKey(string key, EditorHost context, string name, System.Drawing.Font font, System.Drawing.Image image)
	{
		return ToolItemRegistry.CreateItemContent(ToolItemRegistry.GetHostType(key), context, name, font, image);
	}

	/// <summary>
	/// The match is on the exact runtime type, so a subclass of a registered type gets no key. The
	/// lookup uses only the ItemType table, and an unmatched control yields string.Empty. A null
	/// control throws when GetType is called.
	/// </summary>
	public static string GetControlName(System.Windows.Forms.UserControl control)
	{
		string result;
		if (ToolItemRegistry.keysByItemType.TryGetValue(control.GetType(), out result))
		{
			return result;
		}
		return string.Empty;
	}

	/// <summary>
	/// Inverse of the Create methods: resolves a built item back to its registry key, returning
	/// string.Empty when it cannot.
	/// </summary>
	public static string GetItemName(System.Windows.Forms.ToolStripItem item)
	{
		// Separators carry no hosted control, so their key is read from the table under the
		// separator type itself.
		if (item is System.Windows.Forms.ToolStripSeparator)
		{
			string result;
			if (ToolItemRegistry.keysByItemType.TryGetValue(typeof(System.Windows.Forms.ToolStripSeparator), out result))
			{
				return result;
			}
			return string.Empty;
		}
		else
		{
			// Each wrapper exposes its control through a different member, so every wrapper type
			// needs its own branch before GetControlName can be called.
			ControlHostItem controlHostItem = item as ControlHostItem;
			if (controlHostItem != null)
			{
				return ToolItemRegistry.GetControlName(controlHostItem.host);
			}
			ContentHost contentHost = item as ContentHost;
			if (contentHost != null)
			{
				return ToolItemRegistry.GetControlName(contentHost.hostControl);
			}
			ControlHost controlHost = item as ControlHost;
			if (controlHost != null)
			{
				return ToolItemRegistry.GetControlName(controlHost.HostedPanel);
			}
			// Reached for a plain ToolStripItem or any other item type that none of the three
			// wrappers matches.
			return string.Empty;
		}
	}
}

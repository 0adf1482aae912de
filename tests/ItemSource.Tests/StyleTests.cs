using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The style files (StyleConfig) and the registry of style profiles (Project.Entries) of a started
// program, as SourceSelectorForm and the reload command use them.
[Collection("Project data folder")]
public class StyleTests : IDisposable
{
	// The data folder's files and the work folder are moved away, so each test starts as on a clean machine.
	readonly string backup = Path.Combine(Path.GetTempPath(), "StyleTests-" + Guid.NewGuid().ToString("N"));
	readonly string workBackup = Project.DataFolder + "-" + Guid.NewGuid().ToString("N");

	public StyleTests()
	{
		Directory.CreateDirectory(backup);
		if (Directory.Exists(Project.DataFolder))
		{
			foreach (var file in Directory.GetFiles(Project.DataFolder))
			{
				File.Move(file, Path.Combine(backup, Path.GetFileName(file)));
			}
		}
		if (Directory.Exists(Project.GetWorkFolderPath()))
		{
			Directory.Move(Project.GetWorkFolderPath(), workBackup);
		}
	}

	public void Dispose()
	{
		Directory.CreateDirectory(Project.DataFolder);
		foreach (var file in Directory.GetFiles(Project.DataFolder))
		{
			File.Delete(file);
		}
		if (Directory.Exists(workBackup))
		{
			if (Directory.Exists(Project.GetWorkFolderPath()))
			{
				Directory.Delete(Project.GetWorkFolderPath(), true);
			}
			Directory.Move(workBackup, Project.GetWorkFolderPath());
		}
		foreach (var file in Directory.GetFiles(backup))
		{
			File.Move(file, Path.Combine(Project.DataFolder, Path.GetFileName(file)));
		}
		Directory.Delete(backup);
	}

	static MainForm Start()
	{
		var form = new MainForm(null);
		form.Show();
		Application.DoEvents();
		return form;
	}

	static EditorHost Host(MainForm form)
	{
		return form.Controls.OfType<ToolStripLayoutContainer>().Single().ContentPanel.Controls.OfType<EditorHost>().Single();
	}

	// Changes a cell style, a pen style, the five colours and both index maps away from the defaults.
	static void Change(StyleConfig style)
	{
		style.CellStyles[2].FillColor = Color.FromArgb(64, 0, 64);
		style.PenStyles[2].SetDashPattern(new[] { 10f, 3f });
		style.PenStyles[2].CapStyle = System.Drawing.Drawing2D.DashCap.Round;
		style.BackgroundColor = Color.FromArgb(1, 2, 3);
		style.HighlightColor = Color.FromArgb(4, 5, 6);
		style.GridColor = Color.FromArgb(7, 8, 9);
		style.PrimaryStyle.FillColor = Color.FromArgb(10, 11, 12);
		style.SecondaryStyle.StrokeColor = Color.FromArgb(13, 14, 15);
		style.IndexMap[5] = 7;
		style.ColorIndexMap[3] = 9;
	}

	static void AssertChanged(StyleConfig style)
	{
		Assert.Equal(Color.FromArgb(64, 0, 64).ToArgb(), style.CellStyles[2].FillColor.ToArgb());
		Assert.Equal(new[] { 10f, 3f }, style.PenStyles[2].DashPattern());
		Assert.Equal(System.Drawing.Drawing2D.DashCap.Round, style.PenStyles[2].CapStyle);
		Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), style.BackgroundColor.ToArgb());
		Assert.Equal(Color.FromArgb(4, 5, 6).ToArgb(), style.HighlightColor.ToArgb());
		Assert.Equal(Color.FromArgb(7, 8, 9).ToArgb(), style.GridColor.ToArgb());
		Assert.Equal(Color.FromArgb(10, 11, 12).ToArgb(), style.PrimaryStyle.FillColor.ToArgb());
		Assert.Equal(Color.FromArgb(13, 14, 15).ToArgb(), style.SecondaryStyle.StrokeColor.ToArgb());
		Assert.Equal(7, style.IndexMap[5]);
		Assert.Equal(9, style.ColorIndexMap[3]);
	}

	[Fact]
	public void AProfileIsRegisteredMadeCurrentKeptOverARestartAndDeleted()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var host = Host(form);
			// Registering writes the new entry's file; on a clean machine the setup program makes the folders first.
			Change(host.GetStyleConfig());
			Assert.True(host.GetStyleConfig().SaveToFile(true, false, "profile"));
			Assert.True(Directory.Exists(Project.GetWorkFolderPath()));
			Assert.Contains(host.GetProject().Entries, e => e.Key == "profile");
			Assert.True(host.GetProject().SaveWithName(true, false, "profile"));
			form.Close();

			form = Start();
			host = Host(form);
			Assert.Equal("profile", host.GetProject().CurrentKey);
			Assert.True(host.GetStyleConfig().LoadFromFile(true, false, "profile", true));
			AssertChanged(host.GetStyleConfig());
			Assert.True(host.GetProject().RemoveEntry(true, "profile"));
			Assert.DoesNotContain(host.GetProject().Entries, e => e.Key == "profile");
			form.Close();
		});
	}

	// Packed through StreamCodec or plain XML.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AStyleFileRoundTripsCellAndPenStylesColoursAndIndexMaps(bool packed)
	{
		Ui.Run(() =>
		{
			var form = Start();
			var style = Host(form).GetStyleConfig();
			Change(style);
			Assert.True(style.SaveToFile(packed, false, "styles"));
			style.ResetDefaults();
			Assert.True(style.LoadFromFile(packed, false, "styles", true));
			AssertChanged(style);
			form.Close();
		});
	}

	[Fact]
	public void TheReloadCommandReadsTheDrawingsStyleFileAgainAndRedraws()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var host = Host(form);
			Change(host.GetStyleConfig());
			Assert.True(host.GetStyleConfig().SaveToFile(true, false, "drawing"));
			host.crt(host.GetItemSequence().Title, false, "drawing");
			host.GetStyleConfig().ResetDefaults();
			Assert.True(host.cpd.Commit());
			AssertChanged(host.GetStyleConfig());
			form.Close();
		});
	}

	[Fact]
	public void ApplyingAStyleFileThatIsGoneShowsTheSelectorsMessageAndKeepsTheCurrentProfile()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var host = Host(form);
			Assert.True(host.GetStyleConfig().SaveToFile(true, false, "profile"));
			Assert.True(host.GetProject().SaveWithName(true, false, "profile"));
			using (var selector = new SourceSelectorForm(host))
			{
				Field<RadioButton>(selector, "currentFileRadio").Checked = true;
				Field<TextBox>(selector, "currentFileTextBox").Text = Path.Combine(Project.DataFolder, "gone");
				string caption = null;
				// The message box is modal: a timer on the same thread reads and closes it.
				var timer = new Timer { Interval = 200 };
				timer.Tick += (sender, e) =>
				{
					foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
					{
						if (open.Modal && open != selector)
						{
							caption = open.Text;
							open.Close();
							timer.Stop();
						}
					}
				};
				timer.Start();
				typeof(SourceSelectorForm).GetMethod("OnCurrentApplyClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(selector, new object[] { null, EventArgs.Empty });
				timer.Dispose();
				Assert.Equal(StringResourceLoader.LookupString(-622460626), caption);
			}
			Assert.Equal("profile", host.GetProject().CurrentKey);
			Assert.False(host.GetProject().CurrentKeyIsTitle);
			form.Close();
		});
	}

	[Fact]
	public void TheOptionStripListsTheCellAndPenStylesAndSelectsTheCurrentOnes()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var host = Host(form);
			var style = host.GetStyleConfig();
			var grid = Field<GrapeCity.Win.MultiRow.GcMultiRow>(host.LineCursor, "data_multi_row_");
			var cells = (CountedComboCellType)grid[0, "cmbZahyou"];
			var pens = (ValuedComboCellType)grid[0, "cmbMakuhari"];
			style.CellStyles.Add(new StyleConfig.CellStyle2(style.CellStyles[1]));
			style.PenStyles.Add(new StyleConfig.PenStyle(style.PenStyles[1]));
			host.GetProject().CopiesAcross = 3;
			host.GetProject().CopiesDown = 2;
			style.AddFlags(StyleConfig.StyleFlags.CellStylesChanged | StyleConfig.StyleFlags.PenStylesChanged);
			style.RaiseChanged();
			Assert.Equal(style.CellStyles.Count - 1, cells.Items.Count);
			Assert.Equal(style.PenStyles.Count - 1, pens.Items.Count);
			Assert.Equal(2, cells.GetSelectedIndex());
			Assert.Equal(1, pens.GetSelectedIndex());
			// A current style outside the list selects the first entry.
			host.GetProject().CopiesAcross = 99;
			style.AddFlags(StyleConfig.StyleFlags.SelectedCellStyleChanged);
			style.RaiseChanged();
			Assert.Equal(0, cells.GetSelectedIndex());
			form.Close();
		});
	}

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
	}
}

/*
 * Collects an obstruction's size and placement method in a WPF panel and exchanges it with the
 * live add-obstruction command through Proxyer.Proxy, whose replies are JSON text. Once the
 * command is alive, UpdateUIAfterCommandLaunched pulls the initial dimensions and the
 * create-or-edit mode. Changes to the size boxes, the method combo and the select button then push
 * SelectModel and SetSquareSize requests back. While selecting, left presses pull the picked type
 * name and two-point length into the form, and a right-click menu cancels the two-point pick. The
 * binder, btnSelect.Tag, no_event and is_right_menu carry the shared selection state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using Newtonsoft.Json.Linq;

namespace DigitalTwin
{
  public partial class AddObstructionForm : UserControl, IBaseForm, IMouseEvent
  {
    /// <summary>
    /// btnCommit_Click invokes this without a null check, so it must be assigned before the commit
    /// button can be clicked.
    /// </summary>
    public Action UpdateObstructionListAction; //更新表格时的回调函数
    /// <summary>
    /// Serves as the DataContext of grdAddObstructionForm; its two state properties drive the
    /// select button's highlight colours.
    /// </summary>
    AddObstructionFormBinder m_data_binder;
    /// <summary>
    /// Built by CreateRightMenu, which must run before a right press arrives while is_right_menu is
    /// true, or MousePress has no menu to show.
    /// </summary>
    System.Windows.Forms.ContextMenu nothingMenu;
    /// <summary>
    /// Each dimension must lie in this range, widened on both sides by gap: 0.9995 passes (lower
    /// bound 0.999), 0.998 is rejected.
    /// </summary>
    double minSize = 1, maxSize = 100000;
    double gap = 0.001;
    /// <summary>
    /// no_event stops InitialSize's box assignments from being sent back as size changes;
    /// is_right_menu, set from the GetTypeName reply, forces height to 1 and enables the
    /// right-click cancel menu.
    /// </summary>
    bool no_event = false, is_right_menu = false;
    public AddObstructionForm()
    {
      InitializeComponent();
      m_data_binder = new AddObstructionFormBinder();
      grdAddObstructionForm.DataContext = m_data_binder;
    }

    /// <summary>
    /// Setting the combo to index 0 may raise cboWeldPos_SelectionChanged, which in turn resets the
    /// command's selection state.
    /// </summary>
    public virtual void InitializeParam()
    {
      m_data_binder.BaseLineIsSelected = 0;
      m_data_binder.ButtonIsSelected = false;
      btnSelect.Content = LanguageManager.Instance["障碍物_选择"];
      btnSelect.Tag = false;
      cboWeldPos.SelectedIndex = 0;
      btnSelect.Foreground = Brushes.White;
      btnSelect.FontWeight = FontWeights.Normal;
    }

    /// <summary>
    /// An empty reply leaves the boxes as they are; a parse error or missing key is only logged.
    /// </summary>
    private void InitialSize()
    {
      var resultJsonStr = Proxyer.Proxy.GetCmdData("GetInitSize");
      if (resultJsonStr.Length == 0) return;
      try
      {
        var json = JObject.Parse(resultJsonStr);
        no_event = true;
        ntxtSquareLength.Value = (int)json["length"];
        ntxtSquareWidth.Value = (int)json["width"];
        ntxtSquareHeight.Value = (int)json["height"];
        lenth_label.Text = json["height"] + "mm";
        m_data_binder.ButtonIsSelected = true;
        m_data_binder.BaseLineIsSelected = 2;
        // Sends the current method with state 2; the nested UpdateSquareSize returns at once
        // because no_event is still true.
        ChangedSelectionState(cboWeldPos.SelectedIndex);
        no_event = false;
      }
      catch (Exception jsonExp)
      {
        Console.WriteLine(jsonExp);
      }
    }

    public virtual void UpdateParam(string aname)
    {

    }

    /// <summary>
    /// Commit stays disabled and dimmed until UpdateSquareSize sends a size inside the allowed
    /// range.
    /// </summary>
    public void UpdateUIAfterCommandLaunched()
    {
      if (MainWindow.GetInstance().IsCurCommandAlive("AddObstructionCommand"))
      {
        InitialSize();
        InitialState();
        btnCommit.IsEnabled = false;
        btnCommit.Opacity = 0.2;
      }
    }

    /// <summary>
    /// A true mode means an existing obstruction is being edited, so its name is added to the title
    /// and the selection controls are hidden; false shows them for normal creation.
    /// </summary>
    private void InitialState()
    {
      title_obs.Text = LanguageManager.Instance["添加障碍物_生成障碍物"];
      var resultJsonStr = Proxyer.Proxy.GetCmdData("GetObstructionMode");
      if (resultJsonStr.Length == 0) return;
      try
      {
        // 获取名字
        var resultJsonStr1 = Proxyer.Proxy.GetCmdData("GetObstructionName");
        var json = JObject.Parse(resultJsonStr);
        if (((bool)json["mode"]))
        {
          if (resultJsonStr1.Length != 0)
          {
            json = JObject.Parse(resultJsonStr1);
            title_obs.Text += "(" + json["name"] + ")";
          }
          select_stack.Visibility = Visibility.Collapsed;
          methodBorder.Visibility = Visibility.Collapsed;
        }
        else
        {
          select_stack.Visibility = Visibility.Visible;
          methodBorder.Visibility = Visibility.Visible;
        }
      }
      catch (Exception jsonExp)
      {
        Console.WriteLine(jsonExp);
      }
    }

    /// <summary>
    /// The host form is kept in Tag so MousePress can show the menu over it at the press position.
    /// </summary>
    public void CreateRightMenu(System.Windows.Forms.Form view)
    {
      nothingMenu = new System.Windows.Forms.ContextMenu();
      System.Windows.Forms.MenuItem item = new System.Windows.Forms.MenuItem { Text = LanguageManager.Instance["障碍物_取消选择"] };
      item.Click += CancelSelected;
      nothingMenu.MenuItems.Add(item);
      nothingMenu.Tag = view;
    }
    /// <summary>
    /// The list refresh follows the commit request; a visible size panel means normal creation,
    /// which moves on to placing the new obstruction.
    /// </summary>
    private void btnCommit_Click(object sender, RoutedEventArgs e)
    {
      Proxyer.Proxy.SetCmdParam("commit");
      this.UpdateObstructionListAction(); //更新UI
      if (stkSize.Visibility == Visibility.Visible)
      {
        //非编辑模式，即正常创建
        MainWindow.GetInstance().BeginCommand("moveObstruction", "MoveObstructionCommand", false);
      }
      else
      {
        //编辑模式
        stkSize.Visibility = Visibility.Visible;
        MainWindow.GetInstance().SetCurLeftForm("weldListForm");
      }
    }

    /// <summary>
    /// Index 1 is the point-based method: the height row is replaced by the measured-length tip,
    /// labels become section height and width, and the swap button appears; lenth_tip is null while
    /// the component is still being built.
    /// </summary>
    private void cboWeldPos_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      var index = cboWeldPos.SelectedIndex;
      if (lenth_tip == null) return;
      if (index == 1)
      {
        height_set.Visibility = Visibility.Collapsed;
        lenth_tip.Visibility = Visibility.Visible;
        text_name_length.Text = LanguageManager.Instance["障碍物_截面高度"];
        text_name_width.Text = LanguageManager.Instance["障碍物_截面宽度"];
        panel_btn_reverse.Visibility = Visibility.Visible;
        ntxtSquareLength.Width = ntxtSquareWidth.Width = 168;
      }
      else
      {
        height_set.Visibility = Visibility.Visible;
        lenth_tip.Visibility = Visibility.Collapsed;
        text_name_length.Text = LanguageManager.Instance["kAddObstructionLength"];
        text_name_width.Text = LanguageManager.Instance["kAddObstructionWidth"];
        panel_btn_reverse.Visibility = Visibility.Collapsed;
        ntxtSquareLength.Width = ntxtSquareWidth.Width = 200;
      }
      m_data_binder.ButtonIsSelected = false;
      btnSelect.Tag = false;
      // -1 tells the command to leave selection mode; the size is then resent.
      ChangedSelectionState(-1); // 重置状态
      // Any label other than the default select text, such as a picked type name or the
      // first-point prompt, puts the highlight back to state 1.
      if (!btnSelect.Content.ToString().Equals(LanguageManager.Instance["障碍物_选择"]))
        m_data_binder.BaseLineIsSelected = 1;//显示选中实体与否,从-> 没选中，再也不能选中第二次的地方
    }

    /// <summary>
    /// State 0 becomes 1 while state 2 is kept; setting Tag makes later left presses query the
    /// command.
    /// </summary>
    private void btnSelect_Click(object sender, RoutedEventArgs e)
    {
      if (m_data_binder.BaseLineIsSelected == 0)
        m_data_binder.BaseLineIsSelected = 1;//显示选中实体与否,从-> 没选中，再也不能选中第二次的地方
      btnSelect.Tag = true;
      if (cboWeldPos.SelectedIndex == 0)
        btnSelect.Content = LanguageManager.Instance["障碍物_选择"];
      else
        btnSelect.Content = LanguageManager.Instance["障碍物_选择第一个点"];
      m_data_binder.ButtonIsSelected = true;//显示选中实体按钮与否
      ChangedSelectionState(cboWeldPos.SelectedIndex);
    }

    /// <summary>
    /// Only talks to the command while it is alive; resending the size afterwards also re-enables
    /// commit when the values are in range.
    /// </summary>
    private void ChangedSelectionState(int index)
    {
      if (MainWindow.GetInstance().IsCurCommandAlive("AddObstructionCommand"))
      {
        JObject obj = new JObject();
        obj["state"] = index;
        obj["method"] = cboWeldPos.SelectedIndex;
        Proxyer.Proxy.SetCmdParam("SelectModel", obj.ToString());
        UpdateSquareSize();
      }
    }

    private void btnSquareSize_Click(object sender, RoutedEventArgs e)
    {
      UpdateSquareSize();
    }

    private void ntxtSquareSize_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        UpdateSquareSize();
      }
    }

    private void ntxtSquareSize_LostFocus(object sender, RoutedEventArgs e)
    {
      UpdateSquareSize();
    }

    /// <summary>
    /// With height 12.7, range checks pass, the command receives the three values and the combo
    /// index, commit is enabled, and the label reads 12mm because of the int cast; a value of 0.5
    /// logs an error and leaves commit unchanged.
    /// </summary>
    private void UpdateSquareSize()
    {
      if (no_event) return;
      JObject obj = new JObject();
      var length = (double)ntxtSquareLength.Value;
      var width = (double)ntxtSquareWidth.Value;
      var height = is_right_menu ? 1 : (double)ntxtSquareHeight.Value;
      if (length < minSize - gap || length > maxSize + gap
        || width < minSize - gap || width > maxSize + gap
        || height < minSize - gap || height > maxSize + gap)
      {
        Proxyer.Proxy.AddLog("Error Size", 4);
        return;
      }
      obj["length"] = length;
      obj["width"] = width;
      obj["height"] = height;
      obj["type"] = cboWeldPos.SelectedIndex;
      Proxyer.Proxy.SetCmdParam("SetSquareSize", obj.ToString());
      btnCommit.IsEnabled = true;
      btnCommit.Opacity = 1;
      lenth_label.Text = Convert.ToString((int)height) + "mm";
    }

    /// <summary>
    /// Restores the size panel hidden in edit mode before returning to the weld list.
    /// </summary>
    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      Proxyer.Proxy.SetCmdParam("cancel");
      if (stkSize.Visibility != Visibility.Visible)
        stkSize.Visibility = Visibility.Visible;
      MainWindow.GetInstance().SetCurLeftForm("weldListForm");
    }

    /// <summary>
    /// selectState 3 leaves the label and highlight state unchanged; any other value shows typeName
    /// with state 2, and 1 additionally turns the text yellow and semibold; rightMenu is refreshed
    /// on every call.
    /// </summary>
    private void UpdateBtnLabel()
    {
      var resultJsonStr = Proxyer.Proxy.GetCmdData("GetTypeName");
      JObject json = null;
      try
      {
        json = JObject.Parse(resultJsonStr);
      }
      catch (Exception jsonExp)
      {
        Console.WriteLine(jsonExp);
        return;
      }
      var state = (int)json["selectState"];
      is_right_menu = (bool)json["rightMenu"];
      if (state != 3)
      {
        btnSelect.Content = json["typeName"].ToString();
        m_data_binder.BaseLineIsSelected = 2;
      }
      if (state == 1)
      {
        btnSelect.Foreground = Brushes.Yellow;
        btnSelect.FontWeight = FontWeights.SemiBold;
      }
      else
      {
        btnSelect.Foreground = Brushes.White;
        btnSelect.FontWeight = FontWeights.Normal;
      }
    }

    /// <summary>
    /// The distance between the two picked points becomes the height value and label; an unparsable
    /// reply leaves both unchanged.
    /// </summary>
    private void UpdateLengthLabel()
    {
      var resultJsonStr = Proxyer.Proxy.GetCmdData("GetTwoPointsLength");
      JObject json = null;
      try
      {
        json = JObject.Parse(resultJsonStr);
      }
      catch (Exception jsonExp)
      {
        Console.WriteLine(jsonExp);
        return;
      }
      lenth_label.Text = json["length"] + "mm";
      ntxtSquareHeight.Value = (int)json["length"];
    }

    /// <summary>
    /// Swaps section length and width, then sends the swapped size to the command.
    /// </summary>
    private void btnReverse_Click(object sender, RoutedEventArgs e)
    {
      var tmp = (double)ntxtSquareLength.Value;
      ntxtSquareLength.Value = ntxtSquareWidth.Value;
      ntxtSquareWidth.Value = tmp;
      UpdateSquareSize();
    }

    /// <summary>
    /// Left presses act only while the select button's Tag is true, refreshing the type label
    /// before the length; right presses open the menu only in two-point mode.
    /// </summary>
    public virtual void MousePress(MouseButton mBtn, int x, int y)
    {
      if (mBtn == MouseButton.kButtonLeft)
      {
        //左键
        if (((bool)btnSelect.Tag))
        {
          UpdateBtnLabel();
          UpdateLengthLabel();
          return;
        }
      }
      else if (mBtn == MouseButton.kButtonRight && is_right_menu)
      {
        //右键
        nothingMenu.Show((System.Windows.Forms.Form)(nothingMenu.Tag), new System.Drawing.Point(x, y));
      }
    }
    /// <summary>
    /// Clearing is_right_menu ignores right clicks until a later GetTypeName reply sets it again.
    /// </summary>
    public void CancelSelected(object sender, EventArgs e)
    {
      is_right_menu = false;
      btnSelect.Content = LanguageManager.Instance["障碍物_选择第一个点"];
      btnSelect.Foreground = Brushes.White;
      btnSelect.FontWeight = FontWeights.Normal;
      Proxyer.Proxy.SetCmdParam("CancelTwoPoints");
    }
  }

  public partial class AddObstructionForm : UserControl, IBaseForm, IMouseEvent
  {
    /// <summary>
    /// Holds the selection state bound by the XAML; both setters raise PropertyChanged, and the
    /// colour getters derive from the stored fields.
    /// </summary>
    public class AddObstructionFormBinder
      : INotifyPropertyChanged
    {
      public event PropertyChangedEventHandler PropertyChanged;
      void NotifyPropertyChanged(string propertyName = "")
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
      public int BaseLineIsSelected
      {
        get { return m_selected_state; }
        set
        {
          m_selected_state = value;
          NotifyPropertyChanged();
        }
      }
      public bool ButtonIsSelected
      {
        get { return m_btn_is_selected; }
        set
        {
          m_btn_is_selected = value;
          NotifyPropertyChanged();
        }
      }
      int m_selected_state;
      bool m_btn_is_selected;
      /// <summary>
      /// Blue border while the select button is active, gray otherwise.
      /// </summary>
      public string btnBorderSelectedBaseEdgeBackground
      {
        get { return ButtonIsSelected ? "#007ACC" : "gray"; }
      }
      /// <summary>
      /// State 0 is transparent, 1 is the same blue at partial alpha (#4C prefix), 2 is solid blue.
      /// </summary>
      public string btnSelectedBaseEdgeBackground
      {
        get
        {
          switch (m_selected_state)
          {
            case 0: return "Transparent";
            case 1: return "#4C007ACC";
            case 2: return "#007ACC";
            default: return "";
          }
        }
      }
    }
  }

}

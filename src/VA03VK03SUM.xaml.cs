/*
 * Hosts a WPF window where the user picks a start and end date, loads the matching sales order
 * lines through VA03VK03SUMData and shows them in MasterDg, then exports the loaded rows to Excel
 * through VA03VK03SUMReport. SetUp must run first: it takes the Oracle connection and proxy from
 * the parameter dictionary and fills the date boxes. Window_Loaded then creates dwUI, the row that
 * carries the date range into the query. btnQuery_Click refills the shared setUI dataset, and
 * every report button hands that same dataset to the report, so an export shows whatever the last
 * query loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Corporate.Utility;
using System.Data.OracleClient;
using System.Data;
using ReflectionStudio.Core.Database;
using ReflectionStudio.Core.Events;
using ReflectionStudio.Core.Helpers;
using System.Diagnostics;
using ReflectionStudio.Components.UserControls;
using IntexReptServBLClDll;

namespace WPFExcelReport
{
    public partial class VA03VK03SUM : DocumentBase
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy = null;
        Dictionary<string, object> dicParamater;
        VA03VK03SUMData m_Data;
        VA03VK03SUMData m_DataX;
        public DataSet setResult;
        /// <summary>
        /// Resolved from the window resources on every access; TryFindResource returns null when no
        /// resource has that key, which Window_Loaded checks before merging.
        /// </summary>
        public INTEXDataSet setUI { get { return (INTEXDataSet)TryFindResource("iNTEXDataSet"); } }
        /// <summary>
        /// Created in Window_Loaded from tableUI but never added to it; btnQuery_Click writes the
        /// date strings into it, so a query run before the window has loaded hits a null row and
        /// the error is only logged.
        /// </summary>
        DataRow dwUI;
        DatePicker dateChooser;
        VA03VK03SUMReport m_rpt;

        private int ThreadCount = 0;
        private int finishedcount = 0;
        private int totalrecord = 0;

        /// <summary>
        /// Read only by btnQuery_Click, which copies it into m_Data; btnRegenerateLastInv_Click
        /// sets it true for exactly one query.
        /// </summary>
        bool flagRegenerateLastMonthData;

        private ExcelX.ExcelLib.ExcelAgent m_exAgent;

        DataTable tableUI;
        string LASTINVDATE;

        public OracleCommand orlReadCommand = new OracleCommand();
        DataSet setANINFOR = new DataSet();
        #region LIFE CYCLE
        public VA03VK03SUM()
        {
            InitializeComponent();
            this.Name = "大货试样下单情况";
            base.Title = "大货/试样下单情况";
        }
        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            try
            {
                base.SetUp(dicParamater);
                InitializeComponent();


                this.dicParamater = dicParamater;
                // Both keys must be present with these types; otherwise the cast or lookup throws,
                // the catch below only logs it, and m_Data stays null, so later queries fail as
                // well.
                OracleDB = (OracleConnection)dicParamater["OracleDB"];
                proxy = (IntexReptServBLClient)dicParamater["proxy"];

                orlReadCommand = OracleDB.CreateCommand();
                orlReadCommand.Parameters.Add("OrdNum", OracleType.NVarChar).Value = "";
                m_Data = new VA03VK03SUMData();
                m_Data.OracleDB = OracleDB;
                m_Data.proxy = proxy;


                tableUI = new DataTable("UIData");
                tableUI.Columns.Add("WBSRTDATE", typeof(string));
                tableUI.Columns.Add("WBENTDATE", typeof(string));
                

                txtBYEAR.Text = DateTime.Now.Year.ToString();
                txtBMONTH.Text = m_Data.Right("00" + DateTime.Now.Month.ToString(), 2);
                // The default range runs from the first to the last day of the current month;
                // DaysInMonth supplies the end day, e.g. 30 for a 30-day month, 28 or 29 for
                // February.
                txtBDAY.Text = "01";

                txtEMONTH.Text = m_Data.Right("00" + DateTime.Now.Month.ToString(), 2);
                txtEYEAR.Text = DateTime.Now.Year.ToString();
                txtEDAY.Text = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month).ToString();

                flagRegenerateLastMonthData = false;
            }
            catch (Exception objException)
            {
                Tracer.Error(objException.StackTrace, objException);
            }
        }

        #endregion

        #region QUERY EVENTS

        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                finishedcount = 0;
                // Clearing and accepting first stops rows from an earlier query piling up in setUI
                // after the merge; it also drops whatever Window_Loaded merged in.
                setUI.Clear();
                setUI.AcceptChanges();

                string bYEAR = txtBYEAR.Text;
                string bMONTH = m_Data.Right("00" + txtBMONTH.Text, 2);
                string bDAY = m_Data.Right("00" + txtBDAY.Text, 2);

                string eYEAR = txtEYEAR.Text;
                string eMONTH = m_Data.Right("00" + txtEMONTH.Text, 2);
                string eDAY = m_Data.Right("00" + txtEDAY.Text, 2);

                // The dates are year, month and day joined as text, and the query compares them as
                // strings against VKPNEUDAT, so both must use the same digit layout.
                string strStartDate = bYEAR + m_Data.Right("00" + bMONTH, 2) + m_Data.Right("00" + bDAY, 2);
                string strEndDate = eYEAR + m_Data.Right("00" + eMONTH, 2) + m_Data.Right("00" + eDAY, 2);

                dwUI["WBSRTDATE"] = strStartDate;
                dwUI["WBENTDATE"] = strEndDate;
                m_Data.flagRegenerateLastMonthData = flagRegenerateLastMonthData;

                using (LongOperation lo = new LongOperation(this, "读取符合条件的记录"))
                {
                    setResult = m_Data.BuildWBBST(dwUI);
                    setUI.Merge(setResult);
                    totalrecord = setUI.ABPOS.Rows.Count;
                    // The grid binds to the table that GetRawData renames to VA03VK03SUM.
                    MasterDg.DataContext = setUI.Tables["VA03VK03SUM"];
                }
            }
            catch (Exception objException)
            {
                Tracer.Error(objException.StackTrace, objException);
            }
        }
        #endregion

        #region CONTROLS LIFE CYCLE

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                dateChooser = (DatePicker)FindName("DateChooser");
                dwUI = tableUI.NewRow();

                if (setUI != null)
                {
                    // This runs only when the resource was found; GetWASTAMM is called with null
                    // and its tables are merged into the shared dataset.
                    setResult = m_Data.GetWASTAMM(null);
                    setUI.Merge(setResult);
                }
            }
            catch (Exception objException)
            {
                Tracer.Error(objException.StackTrace, objException);
            }
        }

        public void ItemsControls_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataRowView objData = null;
            try
            {
                ItemsControl dgData = sender as ItemsControl;
                System.ComponentModel.ICollectionView dataView = System.Windows.Data.CollectionViewSource.GetDefaultView(dgData.ItemsSource);
                if (e.AddedItems.Count > 0)
                {
                    objData = e.AddedItems[0] as DataRowView;
                }

            }
            catch (Exception objException)
            {
                Tracer.Error(objException.StackTrace, objException);
            }
        }

        private void Date_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region REPORT LIFECYCLE

        private void btnReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GenerateReport("JustExcel");
            }
            catch (System.Exception objException)
            {
                Tracer.Error(objException.StackTrace, objException);
            }
        }
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // The string is stored in the report's PrintType before WriteExcelReport runs.
            GenerateReport("DirectPrint");
        }
        private void btnPrintPreview_Click(object sender, RoutedEventArgs e)
        {
            GenerateReport("OpenExcel");
        }
        /// <summary>
        /// Before the report is built, EXCEL processes without a window, left hidden by an earlier
        /// report that failed, are killed. Excel windows the user has open are left alone.
        /// </summary>
        public void GenerateReport(string PrintType)
        {
            //终止后台残留的EXCEL进程
            Process[] existProcesses = Process.GetProcessesByName("EXCEL");
            foreach (Process existProcess in existProcesses)
            {
                if (existProcess.MainWindowHandle == IntPtr.Zero)
                    existProcess.Kill();
            }
            using (LongOperation lo = new LongOperation(this, "读取符合条件的记录"))
            {
                // A separate data object built with the dictionary constructor supplies the Excel
                // agent, and the report gets that same agent, so all writing goes through one
                // hidden Excel instance.
                m_DataX = new VA03VK03SUMData(dicParamater);
                m_DataX.exAgent._app.Visible = false;
                m_DataX.OracleDB = OracleDB;
                m_DataX.proxy = proxy;
                m_rpt = new VA03VK03SUMReport(dicParamater);
                // The report reads setUI directly, so it exports the rows of the last query and
                // does not read the database again.
                m_rpt.dsSource = setUI;
                m_rpt.PrintType = PrintType;
                m_rpt.exAgent = m_DataX.exAgent;
                m_rpt.WriteExcelReport("EXCEL");
            }
        }

        private void txt_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox txt = sender as TextBox;
        }
        #endregion

        private void btnRegenerateLastInv_Click(object sender, RoutedEventArgs e)
        {
            flagRegenerateLastMonthData = true;
            // Order matters: btnQuery_Click copies the flag into m_Data, so the flag must be true
            // before the call and is reset afterwards so that later queries run normally. That
            // handler never reads its null arguments.
            btnQuery_Click(null, null);
            flagRegenerateLastMonthData = false;
        }

        private void SUMDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }



    }
}

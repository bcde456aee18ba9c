/*
 * Declares the contract for a database-backed view. It has lifecycle events around Init and
 * disposal, a parent and child view tree, named provided parameters that can be read from the view
 * itself or from its parent, and registration of needed, volatile and XML table parameters. The
 * Add methods return an int, and the Change methods and GetNeededPar take an int identifying the
 * parameter. IDbCommonVariableView extends the contract with CreateView overloads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualBasic;
using CommonUtils;

namespace Wrapper
{
    public interface IDbCommonView
    {
        /// <summary>
        /// Description and DefaultValue are component-model metadata that designers such as the
        /// Windows Forms property grid read; they do not change how the event behaves at run time.
        /// </summary>
        [Description("Occurs after init function is called")]
        [DefaultValue(null)]
        event WrapperVoidDel AfterInit;
        
        [Description("Occurs before init function is called")]
        [DefaultValue(null)]
        event WrapperVoidDel BeforeInit;

        [Description("Occurs before dispose disposing view")]
        [DefaultValue(null)]
        event WrapperVoidDel BeforeDispose;

        DbAccessor Accessor { get; }
        bool Enabled { get; set; }
        bool Visible { get; }
        bool Initializing { get; set; }
        string Name { get; set; }
        object m_Parameter { get; set; }
        object m_GotoParameter { get; set; }

        void Init();
        void ExitView();

        void AddAssign(DbAssignItem item);

        void SetParameter(object par);
        void SetGotoParameter(object par);
        
        void AddChildView(IDbCommonView view);
        void AddChildView(IDbCommonView view, object par);
        void RemoveChildView(IDbCommonView view);
        IDbCommonView GetParentView();

        /// <summary>
        /// Because this is a params array, callers may pass any number of parent parameter names,
        /// including none.
        /// </summary>
        void AddProvidedParFromParent(params string[] parent_par_names);
        void AddProvidedParFromColumn(String name, int par, String column);

        Dictionary<string, object> GetProvidedParsFromParent();

        Dictionary<string, object> GetProvidedPars();
        object GetProvidedPar(string name);
        object GetProvidedParFromParent(String name);


        void ProvidedUpdateBegin();
        void ProvidedUpdateEnd();
        void SetProvidedPar(string name, object obj);
        void SetProvidedParAsSelf(string name);

        DataView GetNeededPar(DbAssignItem item, int par);
        
        int AddNeededPar(DbNeededPar par);
        int AddNeededPar(String table_name, String pk, String columns);
        /// <summary>
        /// The needed-parameter overloads differ only in whether they add filter and order strings
        /// and a SetDataView event handler; the table name, primary key and column list are always
        /// required.
        /// </summary>
        int AddNeededPar(String table_name, String pk, String columns,
            String filter, String order);
        int AddNeededPar(String table_name, String pk, String columns,
            EventHandler<DbNeededParConst.SetDataViewEventArgs> 
            setDataViewHandler);
        int AddNeededPar(String table_name, String pk, String columns,
            String filter, String order,
            EventHandler<DbNeededParConst.SetDataViewEventArgs> 
            setDataViewHandler);
        /// <summary>
        /// Volatile parameters take the same table, key and column arguments as needed parameters,
        /// plus an int refresh_time.
        /// </summary>
        int AddVolatilePar(String table_name, String pk, String columns,
            int refresh_time);
        int AddVolatilePar(String table_name, String pk, String columns,
            String filter, String order, int refresh_time);
        int AddXmlTablePar(String name);
        int AddXmlTablePar(String name, String filter, String order);
        /// <summary>
        /// Change overloads mirror the Add overloads but take the existing par_id first, and one
        /// overload replaces the whole parameter with a DbNeededPar.
        /// </summary>
        void ChangeNeededPar(int par_id, String table_name, String pk, 
            String columns, String filter, String order);
        void ChangeNeededPar(int par_id, String table_name, String pk, 
            String columns);
        void ChangeVolatilePar(int par_id, String table_name, String pk, 
            String columns, String filter, String order, int refresh_time);
        void ChangeVolatilePar(int par_id, String table_name, String pk, 
            String columns, int refresh_time);
        void ChangeNeededPar(int par_id, DbNeededPar par);

        /// <summary>
        /// The default of false for reloadAll is compiled into each calling site, so changing it
        /// here does not affect callers that are not rebuilt.
        /// </summary>
        void Reload(bool reloadAll = false);
    }

    public interface IDbCommonVariableView : IDbCommonView
    {
        void CreateView();

        void CreateView(object par, bool update_transfering);
    }
}

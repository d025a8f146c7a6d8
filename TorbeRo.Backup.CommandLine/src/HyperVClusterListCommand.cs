/*
 * Lists the Hyper-V cluster items reachable from this machine, optionally for a named cluster with
 * its password. PrepareRun first probes whether the machine is a cluster node and stores the
 * answer in isClusterNode, then registers the cluster and password parameters, which are shown
 * only on a node. CheckMasterPassword reads that flag, so it depends on PrepareRun having run
 * first. It rejects runs when Hyper-V is unsupported, when cluster parameters are given on a
 * non-node, or when a password is given without a cluster. RunCommand builds credentials, fetches
 * the items and prints them in one of three layouts.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.CommandLine.Properties;

public class HyperVClusterListCommand : CommandBase
{
    /// <summary>
    /// Set only in DefineClusterParameters and read by CheckMasterPassword; it stays false until
    /// PrepareRun has run.
    /// </summary>
    private bool isClusterNode;

    #region General
    public override CommandParameter GetParameter()
    {
        // A line break is appended to the description text.
        return new CommandParameter( StringTable.HyperVClusterListKeyword(), StringTable.HyperVClusterListInfo() + System.Environment.NewLine );
    }

    protected override string GetCommandName
    {
        get
        {
            return StringTable.HyperVClusterListName();
        }
    }

    protected override bool AllowsMasterPassword
    {
        get { return false; }
    }

    /// <summary>
    /// With no arguments, RunCommand takes the branch that builds credentials with all-null values.
    /// </summary>
    protected override bool AllowsNoArguments
    {
        get { return true; }
    }

    protected override void PrepareRun()
    {
        // The cluster parameters are added before base.PrepareRun, so they are already in
        // ParameterList when the base step runs.
        DefineClusterParameters();
        base.PrepareRun();
    }
    #endregion general

    private void DefineClusterParameters()
    {
        // All-null credentials are used here only to ask whether this machine is a cluster node.
        ClusterCredentials credentials = new ClusterCredentials( null, null, null );
        isClusterNode = credentials.IsClusterNode( null );

        Cluster = new CommandParameter( StringTable.Text177(), StringTable.LoadString494() );
        ParameterList().Add( Cluster );
        // Off a node the parameter is hidden but still registered, so a value typed for it is
        // parsed and then rejected by CheckMasterPassword rather than being unknown.
        Cluster.SetVisible( isClusterNode );

        ClusterPassword = new CommandParameter( StringTable.Text254(), StringTable.LoadString495() );
        ClusterPassword.SetMasked( true );
        ParameterList().Add( ClusterPassword );
        ClusterPassword.SetVisible( isClusterNode );
    }

    protected override void RunCommand()
    {
        try
        {
            ClusterCredentials credentials;
            // If a cluster is named, its value and the password value are passed together;
            // otherwise the same all-null credentials as the node probe are used.
            if ( Cluster.IsSet() )
            {
                credentials = new ClusterCredentials( null, Cluster.GetValue(), ClusterPassword.GetValue() );
            }
            else
            {
                credentials = new ClusterCredentials( null, null, null );
            }
            // Disposing in using also covers the case where listing or printing throws before the
            // catch runs.
            using ( credentials )
            {
                // The second argument tells the call whether a specific cluster was named.
                List<ClusterItem> items = credentials.GetClusterItems( null, Cluster.IsSet() );
                // In mode output only the bare names are sent, one per item, with no headers.
                if ( IsModeSet() )
                {
                    foreach ( ClusterItem item in items )
                    {
                        ConsoleOutput.Send( item.Name );
                    }
                }
                else if ( Cluster.IsSet() )
                {
                    // A named cluster gets four columns: name, type, state and owner.
                    string[] columns = new string[] {
                        StringTable.ClusterNameHeader(),
                        StringTable.ClusterTypeHeader(),
                        StringTable.ClusterStateHeader(),
                        StringTable.ClusterOwnerHeader()
                    };
                    foreach ( ClusterItem item in items )
                    {
                        WriteTable( StringTable.LoadString650(), ' ', columns, new string[] {
                            item.Name,
                            item.Type.ToString(),
                            item.State.ToString(),
                            string.IsNullOrEmpty( item.Owner ) ? StringTable.NotAvailable() : item.Owner
                        } );
                    }
                }
                else
                {
                    string[] columns = new string[] {
                        StringTable.ClusterNameHeader(),
                        StringTable.ClusterTypeHeader()
                    };
                    foreach ( ClusterItem item in items )
                    {
                        WriteTable( StringTable.LoadString650(), ' ', columns, new string[] { item.Name, item.Type.ToString() } );
                    }
                }
            }
        }
        catch ( Exception ex )
        {
            // Any failure, including from GetClusterItems, is reduced to its message and the
            // command finishes unsuccessfully.
            ConsoleWriter.WriteLineError( ex.Message );
            Finish( false );
        }
    }

    protected override bool CheckMasterPassword()
    {
        // The checks run in order and stop at the first failure. The Hyper-V support check comes
        // first, then the non-node checks, then the password-without-cluster check.
        if ( !ProductSettings.Instance.IsOSSupportHyperV )
        {
            ConsoleWriter.WriteLineError( StringTable.HyperVNotSupported() );
            return false;
        }

        if ( !isClusterNode )
        {
            if ( Cluster.IsSet() )
            {
                ConsoleWriter.WriteLineError( Resources.str_HV_cluster_parameter_cannot_be_applied, Cluster.Keyword );
                return false;
            }
            if ( ClusterPassword.IsSet() )
            {
                ConsoleWriter.WriteLineError( Resources.str_HV_cluster_parameter_cannot_be_applied, ClusterPassword.Keyword );
                return false;
            }
        }
        // On a node, a password alone has nothing to authenticate against, so it is rejected.
        if ( isClusterNode && !Cluster.IsSet() && ClusterPassword.IsSet() )
        {
            ConsoleWriter.WriteLineError( StringTable.LoadString479() );
            return false;
        }
        return true;
    }

    #region own commands parameters
    CommandParameter Cluster { get; set; }

    CommandParameter ClusterPassword { get; set; }
    #endregion
}

/*
 * Runs as a server-side stored procedure: it selects authors rows whose state matches the argument
 * and streams the reader back to the caller through the context pipe.
 */
using System.Data;
using System.Data.Sql;
using System.Data.SqlTypes;
using System.Data.SqlServer;

public class Procs
{
    public Procs()
    {
    }

    [SqlProcedure]
    public static void getAuthorsByState(SqlString state)
    {
        SqlCommand cmd;
        cmd = SqlContext.GetCommand();
        cmd.CommandText = "select * from authors where state = @state";
        cmd.Parameters.Add("@state", SqlDbType.VarChar);
        // Index 0 works because @state is the only parameter added.
        cmd.Parameters[0].Value = state;
        SqlPipe pipe;
        SqlDataReader reader;
        reader = cmd.ExecuteReader();
        pipe = SqlContext.GetPipe();
        pipe.Send(reader);
    }
}

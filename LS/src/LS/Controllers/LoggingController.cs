/*
 * Writes audit rows through DB.ExecuteNonQuery: configuration changes go to tblConfigLog and login
 * attempts to tblLoginLog. Each InsertLogItem overload first cuts the description and any values
 * to MAX_STRING_LENGTH through Utils.TrimToLength, then inserts one row stamped with the database
 * clock (getDate()), the user's id, and a display name built as domain, backslash, user name. The
 * overloads differ only in how they fill oldvalue and newvalue: both given, one chosen by action,
 * neither, or checkbox booleans turned into text. All members are static and share no state beyond
 * the length constant.
 */
using System;
using System.Data.Sql;
using System.Web;
using LS;
using LS.DAL;
using LS.Enums;

namespace LS.Controllers
{
	public class LoggingController
	{
        /// <summary>
        /// Applies to every InsertLogItem overload; InsertLogin stores its values untrimmed.
        /// </summary>
        private const int MAX_STRING_LENGTH = 500;

		/// <summary>
		/// Each value is stringified and cut to 500 characters; null values are stored as database
		/// NULL, a null description as an empty string.
		/// </summary>
		public static void InsertLogItem(LogAction logAction, string description, object oldValue, object newValue, WebUser user)
		{
            description = Utils.TrimToLength(description, MAX_STRING_LENGTH);
            // Values are turned into strings before trimming, and the object parameters are
            // reassigned to that string or null. For example, an int 42 is stored as "42", and a
            // null stays null and later becomes DBNull.
            oldValue = Utils.TrimToLength(oldValue != null ? oldValue.ToString() : null, MAX_STRING_LENGTH);
            newValue = Utils.TrimToLength(newValue != null ? newValue.ToString() : null, MAX_STRING_LENGTH);

		    DB.ExecuteNonQuery(
				@"INSERT INTO tblConfigLog (actionid, description, oldvalue, newvalue, userid, date , displayname) 
					VALUES (@actionid, @description, @oldvalue, @newvalue, @userid, getDate(), @displayname)",
				DB.NewDBParameter("@actionid", (int)logAction),
				DB.NewDBParameter("@description", description ?? ""),
				DB.NewDBParameter("@oldvalue", oldValue ?? DBNull.Value),
				DB.NewDBParameter("@newvalue", newValue ?? DBNull.Value),
				DB.NewDBParameter("@userid", user.UserID),
				DB.NewDBParameter("@displayname", user.UserDomain + "\\" + user.UserName)
				);
		}

        /// <summary>
        /// A Deleted action records the value as oldvalue; every other action records it as
        /// newvalue, leaving the other column NULL.
        /// </summary>
        public static void InsertLogItem(LogAction logAction, string description, object value, WebUser user)
        {
            description = Utils.TrimToLength(description, MAX_STRING_LENGTH);
            value = Utils.TrimToLength(value != null ? value.ToString() : null, MAX_STRING_LENGTH);

            if (logAction == LogAction.Deleted)
            {
                DB.ExecuteNonQuery(
                    @"INSERT INTO tblConfigLog (actionid, description, oldvalue, newvalue, userid, date, displayname) 
					VALUES (@actionid, @description, @oldvalue, @newvalue, @userid, getDate(), @displayname)",
                    DB.NewDBParameter("@actionid", (int)logAction),
                    DB.NewDBParameter("@description", description),
                    DB.NewDBParameter("@oldvalue", value ?? System.DBNull.Value),
                    DB.NewDBParameter("@newvalue", DBNull.Value),
                    DB.NewDBParameter("@userid", user.UserID),
                    DB.NewDBParameter("@displayname", user.UserDomain + "\\" + user.UserName)
                    );
            }
            else
            {
                DB.ExecuteNonQuery(
                    @"INSERT INTO tblConfigLog (actionid, description, oldvalue, newvalue, userid, date, displayname) 
					VALUES (@actionid, @description, @oldvalue, @newvalue, @userid, getDate(), @displayname)",
                    DB.NewDBParameter("@actionid", (int)logAction),
                    DB.NewDBParameter("@description", description),
                    DB.NewDBParameter("@oldvalue", DBNull.Value),
                    DB.NewDBParameter("@newvalue", value ?? System.DBNull.Value),
                    DB.NewDBParameter("@userid", user.UserID),
                    DB.NewDBParameter("@displayname", user.UserDomain + "\\" + user.UserName)
                    );
            }
		}

        /// <summary>
        /// Failed attempts are recorded as well as successful ones. No user id is stored, only the
        /// name passed in, and nothing is trimmed to MAX_STRING_LENGTH.
        /// </summary>
        public static void InsertLogin(bool success, string ipAddress, string username)
        {
            // The certificate subject comes from session and falls back to an empty string; this
            // requires a live HttpContext with session.
            DB.ExecuteNonQuery(@"INSERT INTO tblLoginLog (success, ipaddress, username,cert, date) 
				VALUES (@success, @ipaddress, @username,@cert, getDate())",
                DB.NewDBParameter("@success", success),
                DB.NewDBParameter("@ipaddress", ipAddress),
                DB.NewDBParameter("@username", username),
                DB.NewDBParameter("@cert", Convert.ToString(HttpContext.Current.Session["x509Subject"] ?? ""))
                );
        }

        /// <summary>
        /// Logs an action with no values at all; both value columns are always NULL.
        /// </summary>
        public static void InsertLogItem(LogAction logAction, string description, WebUser user)
        {
            description = Utils.TrimToLength(description, MAX_STRING_LENGTH);
            DB.ExecuteNonQuery(
                @"INSERT INTO tblConfigLog (actionid, description, oldvalue, newvalue, userid, date, displayname) 
					VALUES (@actionid, @description, @oldvalue, @newvalue, @userid, getDate(),@displayname)",
                DB.NewDBParameter("@actionid", (int)logAction),
                DB.NewDBParameter("@description", description),
                DB.NewDBParameter("@oldvalue", DBNull.Value),
                DB.NewDBParameter("@newvalue", DBNull.Value),
                DB.NewDBParameter("@userid", user.UserID),
                DB.NewDBParameter("@displayname", user.UserDomain + "\\" + user.UserName)
            );
        }

        /// <summary>
        /// For "checkbox" the booleans become "Checked"/"Unchecked" text before trimming; other
        /// field types are stored via ToString.
        /// </summary>
        public static void InsertLogItem(LogAction logAction, string description, object oldValue, object newValue, WebUser user, string fieldType)
        {
            // The string comparison is exact, so only lowercase "checkbox" takes this path. Any
            // other type, such as "Checkbox", stores a bool through ToString, giving "True" or
            // "False".
            if (fieldType == "checkbox")
            {
                try
                {
                    // A non-bool or null oldValue is caught and logged as NULL, since an unset
                    // previous value is tolerated.
                    if ((bool)oldValue == false)
                    {
                        // Together with the next branch, this covers both bool values, so a valid
                        // bool always becomes one of the two labels.
                        oldValue = "Unchecked";
                    }
                    else if ((bool)oldValue == true)
                    {
                        oldValue = "Checked";
                    }
                }
                catch
                {
                        oldValue = null;
                }
                
                // newValue has no such guard: a non-bool or null here throws out of the method and
                // nothing is logged.
                if ((bool)newValue == false)
                {
                    newValue = "Unchecked";
                }
                else if ((bool)newValue == true)
                {
                    newValue = "Checked";
                }
            }

            // After a checkbox conversion, the values are already strings, so ToString leaves them
            // as they are. Example: oldValue false and newValue true are stored as "Unchecked" and
            // "Checked".
            description = Utils.TrimToLength(description, MAX_STRING_LENGTH);
            oldValue = Utils.TrimToLength(oldValue != null ? oldValue.ToString() : null, MAX_STRING_LENGTH);
            newValue = Utils.TrimToLength(newValue != null ? newValue.ToString() : null, MAX_STRING_LENGTH);

            // Unlike the first overload, the description is passed without an empty-string
            // fallback.
            DB.ExecuteNonQuery(
                @"INSERT INTO tblConfigLog (actionid, description, oldvalue, newvalue, userid, date, displayname) 
					VALUES (@actionid, @description, @oldvalue, @newvalue, @userid, getDate(), @displayname)",
                DB.NewDBParameter("@actionid", (int)logAction),
                DB.NewDBParameter("@description", description),
                DB.NewDBParameter("@oldvalue", oldValue ?? DBNull.Value),
                DB.NewDBParameter("@newvalue", newValue ?? DBNull.Value),
                DB.NewDBParameter("@userid", user.UserID),
                DB.NewDBParameter("@displayname", user.UserDomain + "\\" + user.UserName)
            );
        }

    }

}

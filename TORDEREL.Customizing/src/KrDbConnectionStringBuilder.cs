/*
 * Assembles an OLE DB connection string for one advisor, client and year. The provider, location
 * and user ID come from a subclass, the data source is built from the three numbers, and the
 * password is derived from the current date. The getters reject unset values, and the value
 * constructors route through the property setters. Two builders are equal when their full
 * connection strings match.
 */
namespace TORDEREL.Customizing
{
    using System;
    using System.IO;
    using System.Text;

    public abstract class KrDbConnectionStringBuilder
    {
        private string m_Password;
        private long m_Berater;
        private long m_Mandant;
        private long m_Jahr;
        private string m_Datenpfad;

        /// <summary>
        /// Reading throws IndexOutOfRangeException while the value is zero or negative, which is
        /// its state after the default constructor; Mandant and Jahr follow the same rule.
        /// </summary>
        public long Berater
        {
            get
            {
                if (this.m_Berater <= 0L)
                {
                    throw new IndexOutOfRangeException("Beraternummer " + this.m_Berater + " ist ungueltig.");
                }
                return this.m_Berater;
            }
            set
            {
                if ((0L > value) || (value >= 10000000L))
                {
                    throw new IndexOutOfRangeException("Beraternummer " + value + " ist ungueltig.");
                }
                this.m_Berater = value;
            }
        }

        public long Mandant
        {
            get
            {
                if (this.m_Mandant <= 0L)
                {
                    throw new IndexOutOfRangeException("Mandantennummer " + this.m_Mandant + " ist ungueltig.");
                }
                return this.m_Mandant;
            }
            set
            {
                if ((0L > value) || (value >= 100000L))
                {
                    throw new IndexOutOfRangeException("Mandantennummer " + value + " ist ungueltig.");
                }
                this.m_Mandant = value;
            }
        }

        public long Jahr
        {
            get
            {
                if (this.m_Jahr <= 0L)
                {
                    throw new IndexOutOfRangeException("Jahr " + this.m_Jahr + " ist ungueltig.");
                }
                return this.m_Jahr;
            }
            set
            {
                if ((0L > value) || (value >= 9999L))
                {
                    throw new IndexOutOfRangeException("Jahr " + value + " ist ungueltig.");
                }
                this.m_Jahr = value;
            }
        }

        /// <summary>
        /// Reading an unset path throws. Setting requires an existing directory; otherwise
        /// FileNotFoundException is thrown and the old value is kept.
        /// </summary>
        public string Datenpfad
        {
            get
            {
                if (this.m_Datenpfad == "")
                {
                    throw new NullReferenceException();
                }
                return this.m_Datenpfad;
            }
            set
            {
                if (new DirectoryInfo(value).Exists)
                {
                    this.m_Datenpfad = value;
                    return;
                }
                throw new FileNotFoundException();
            }
        }

        /// <summary>
        /// Reads the fields directly, so unset numbers appear as 0 instead of throwing; e.g.
        /// Berater 100, Mandant 20 and Jahr 5 give Data Source=bnr#100!mnr#20!jahr#5!;
        /// </summary>
        public string DataSource
        {
            get
            {
                StringBuilder temp = new StringBuilder("Data Source=");
                temp.Append("bnr#");
                temp.Append(this.m_Berater);
                temp.Append("!");
                temp.Append("mnr#");
                temp.Append(this.m_Mandant);
                temp.Append("!");
                temp.Append("jahr#");
                temp.Append(this.m_Jahr);
                temp.Append("!");
                temp.Append(";");
                return temp.ToString();
            }
        }

        /// <summary>
        /// The subclass decides the format of this part, and with it part of the finished string.
        /// </summary>
        public string Provider
        {
            get
            {
                return this.getProvider();
            }
        }

        public string Location
        {
            get
            {
                return this.getLocation();
            }
        }

        public string UserID
        {
            get
            {
                return this.getUserID();
            }
        }

        /// <summary>
        /// Leaves all numbers zero and the path empty, so the validating getters throw until values
        /// are set.
        /// </summary>
        public KrDbConnectionStringBuilder()
        {
            this.m_Berater = 0L;
            this.m_Mandant = 0L;
            this.m_Jahr = 0L;
            this.m_Datenpfad = "";
            this.m_Password = this.GetOlePwd();
        }

        /// <summary>
        /// Assigns through the property setters, so a path that isn't an existing directory throws
        /// FileNotFoundException here.
        /// </summary>
        public KrDbConnectionStringBuilder(long inBerater, long inMandant, long inJahr, string inDatenpfad) : this()
        {
            this.Berater = inBerater;
            this.Mandant = inMandant;
            this.Jahr = inJahr;
            this.Datenpfad = inDatenpfad;
        }

        /// <summary>
        /// Expects at least four strings in Berater, Mandant, Jahr, path order; Convert.ToInt64
        /// throws FormatException on non-numeric text.
        /// </summary>
        public KrDbConnectionStringBuilder(string[] inKrParams) : this(Convert.ToInt64(inKrParams[0]), Convert.ToInt64(inKrParams[1]), Convert.ToInt64(inKrParams[2]), inKrParams[3])
        {
        }

        /// <summary>
        /// Copies through the validating getters, so copying a builder whose values are unset
        /// throws.
        /// </summary>
        public KrDbConnectionStringBuilder(KrDbConnectionStringBuilder inKrDbCSB) : this(inKrDbCSB.Berater, inKrDbCSB.Mandant, inKrDbCSB.Jahr, inKrDbCSB.Datenpfad)
        {
        }

        /// <summary>
        /// The parts are concatenated without separators, and only DataSource ends with a
        /// semicolon, so subclass parts must bring their own. The password is computed anew on each
        /// call.
        /// </summary>
        public override string ToString()
        {
            StringBuilder temp = new StringBuilder();
            temp.Append(this.Provider);
            temp.Append(this.Location);
            temp.Append(this.DataSource);
            temp.Append(this.UserID);
            temp.Append("Password=");
            temp.Append(this.GetOlePwd());
            return temp.ToString();
        }

        /// <summary>
        /// Derived from a fixed prefix and the current date, so its value changes from one day to
        /// the next.
        /// </summary>
        private string GetOlePwd()
        {
            StringBuilder temp = new StringBuilder("CRW");
            int sum = 0;
            temp.Append(DateTime.Now.ToString("yyyyMMdd"));
            string sVal = temp.ToString();
            for (int i = 0; i < sVal.Length; i++)
            {
                sum += sVal.ToCharArray()[i];
            }
            sVal = sum.ToString("x4");
            temp.Append(sVal);

            return temp.ToString();
        }

        protected abstract string getProvider();
        protected abstract string getLocation();
        protected abstract string getUserID();

        /// <summary>
        /// Compares via Equals, that is, by the generated connection strings.
        /// </summary>
        public static bool operator ==(KrDbConnectionStringBuilder lhs, KrDbConnectionStringBuilder rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(KrDbConnectionStringBuilder lhs, KrDbConnectionStringBuilder rhs)
        {
            return (!lhs.Equals(rhs));
        }

        /// <summary>
        /// Null and non-builders give false; otherwise the full strings are compared, so builders
        /// with equal numbers but different subclass parts are unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var builder = obj as KrDbConnectionStringBuilder;
            if ((object)builder == null)
            {
                return false;
            }
            return (ToString() == builder.ToString());
        }

        /// <summary>
        /// Hashes the parts that Equals compares, leaving out the password, which is the same for
        /// all builders on one day but changes with the date.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.Provider + this.Location + this.DataSource + this.UserID).GetHashCode();
        }
    }
}

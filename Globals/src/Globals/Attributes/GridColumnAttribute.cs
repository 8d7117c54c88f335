/*
 * Describes how a property appears as a grid column: header title, width, visibility, a numeric
 * column type, display position and a bound property name. Constructors set title, width,
 * visibility and column type, while display index and data property name come only from named
 * arguments or setters.
 */
using System;

namespace Globals.Attributes
{
    /// <summary>
    /// Only properties can carry this attribute, at most once each, and overrides in derived
    /// classes do not inherit it.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
  public  class GridColumnAttribute:Attribute
    {
        private string m_Title;
        private bool m_Visble;
        private int m_Width;
        /// <summary>
        /// Column type is 1 unless the four-argument constructor supplies another value.
        /// </summary>
        private int m_ColType;
        /// <summary>
        /// Display index stays 0 and the data property name stays null unless set through their
        /// properties.
        /// </summary>
        private int m_DisplayIndex;
        private string m_DataPropertyName;
        /// <summary>
        /// A bare [GridColumn] yields an empty, non-null title, width 100, visible, and column type
        /// 1.
        /// </summary>
        public GridColumnAttribute()
        {
            this.m_Title = "";
            this.m_Width = 100;
            this.m_Visble = true;
            this.m_ColType = 1;
        }
        /// <summary>
        /// Column type is fixed at 1 here; for example, ("Name", 80, false) gives a hidden column
        /// of width 80.
        /// </summary>
        public GridColumnAttribute(string title, int width, bool visble)
        {
            this.m_Title = title;
            this.m_Width = width;
            this.m_Visble = visble;
            this.m_ColType = 1;
        }
        public GridColumnAttribute(string title, int width, bool visble,int colType)
        {
            this.m_Title = title;
            this.m_Width = width;
            this.m_Visble = visble;
            this.m_ColType = colType;
        }
        public string Title
        {
            get
            {
                return this.m_Title;
            }
            set
            {
                this.m_Title = value;
            }
        }
        public bool Visble
        {
            get
            {
                return this.m_Visble;
            }
            set
            {
                this.m_Visble = value;
            }
        }
        public int Width
        {
            get
            {
                return this.m_Width;
            }
            set
            {
                this.m_Width = value;
            }
        }
        public int ColType
        {
            get
            {
                return this.m_ColType;
            }
            set
            {
                this.m_ColType = value;
            }
        }
        public int DisplayIndex
        {
            get
            {
                return this.m_DisplayIndex;
            }
            set
            {
                this.m_DisplayIndex = value;
            }
        }
        public string DataPropertyName
        {
            get
            {
                return this.m_DataPropertyName;
            }
            set
            {
                this.m_DataPropertyName = value;
            }
        }
    }
}

/*
 * Wraps an optional start and end time. The constructor passes a non-null end through the
 * CheckChinaDate extension and stores the start as given.
 */
using System;

namespace Ixdenex.MiddleWare.Service
{
    #region    调用时间区域封装

    public class DateRange
    {
        private DateTime? _dateStart;
        private DateTime? _dateEnd;

        public DateRange(DateTime? dateStart, DateTime? dateEnd)
        {
            _dateStart = dateStart;
            _dateEnd = dateEnd;
            if (_dateEnd != null)
            {
                // This runs only when an end is given, so a null end stays null.
                _dateEnd = _dateEnd.Value.CheckChinaDate();
            }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? Start
        {
            get { return _dateStart; }
            set { _dateStart = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? End
        {
            get { return _dateEnd; }
            // A value assigned here later is stored as is, without the CheckChinaDate step the
            // constructor applies.
            set { _dateEnd = value; }
        }
    }

    #endregion    调用时间区域封装
}

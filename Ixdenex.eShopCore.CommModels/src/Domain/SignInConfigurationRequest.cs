/*
 * Data shapes for member sign-in. SignInResponse carries a description, a summary and a list of
 * dated results. SginInCalculateIntegralResult reports the outcome of one points calculation, with
 * a success flag and a message.
 */
using System;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class SignInResponse
    {
        public string SigninDesc { get; set; } = string.Empty;

        public SignInSummary SignInSummary { get; set; }

        public System.Collections.Generic.List<SignInResult> SignInResultList { get; set; }
    }

    public class SignInSummary
    {
        public bool SignedInToday { get; set; }
        /// <summary>
        /// Null when no previous sign-in day is recorded.
        /// </summary>
        public DateTime? LastDay { get; set; }

        public int SignInDays { get; set; }


        public decimal GiveTotalIntegral { get; set; }
    }

    public class SignInResult
    {
        public DateTime Date { get; set; }

        public string Content { get; set; }
    }

    public class SginInCalculateIntegralResult
    {
        public bool CalculateSuccess { get; set; }
        /// <summary>
        /// Together with SignInDays, this tells whether the run of sign-in days is unbroken.
        /// </summary>
        public bool Continuouns { get; set; }

        public int SignInDays { get; set; }


        public decimal GiveIntegral { get; set; }

        /// <summary>
        /// GiveIntegral is the amount for this sign-in, and GiveTotalIntegral is the running total.
        /// </summary>
        public decimal GiveTotalIntegral { get; set; }
        public string Message { get; set; }
    }
}

#pragma warning disable 1591

namespace Ixdenex.MiddleWare.Service {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// The casts run in order, handler first and args second. A handler that is not a
        /// GetDbCardMoneyCompletedEventHandler throws InvalidCastException before args is even
        /// examined.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetDbCardMoneyCompleted(object handler, object sender, object args) {
            ((GetDbCardMoneyCompletedEventHandler)handler)(sender, ((GetDbCardMoneyCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A null handler casts to a null UpLoadNonDealPaymentBooksCompletedEventHandler without
        /// error. Args is still cast, and only the invocation then throws NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeUpLoadNonDealPaymentBooksCompleted(object handler, object sender, object args) {
            ((UpLoadNonDealPaymentBooksCompletedEventHandler)handler)(sender, ((UpLoadNonDealPaymentBooksCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A null args passes the cast to RecallCardCompletedEventArgs, so the handler receives
        /// null as its second argument and has to tolerate it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeRecallCardCompleted(object handler, object sender, object args) {
            ((RecallCardCompletedEventHandler)handler)(sender, ((RecallCardCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Sender is forwarded as object with no cast or check, so any value, null included,
        /// reaches the RecallNoCardCompletedEventHandler as given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeRecallNoCardCompleted(object handler, object sender, object args) {
            ((RecallNoCardCompletedEventHandler)handler)(sender, ((RecallNoCardCompletedEventArgs)(args)));
        }

        /// <summary>
        /// If handler combines several FixCardCompletedEventHandler subscribers, they run in the
        /// order they were added. An exception in one stops the later ones and propagates out of
        /// this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeFixCardCompleted(object handler, object sender, object args) {
            ((FixCardCompletedEventHandler)handler)(sender, ((FixCardCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The ChangeCardCompletedEventHandler runs synchronously on the thread that calls this
        /// method. No switch to another thread or context happens here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeChangeCardCompleted(object handler, object sender, object args) {
            ((ChangeCardCompletedEventHandler)handler)(sender, ((ChangeCardCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Args must be a GetAreaInfoCompletedEventArgs or a type derived from it. Passing, say, a
        /// GetAreaParamCompletedEventArgs fails the second cast with InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAreaInfoCompleted(object handler, object sender, object args) {
            ((GetAreaInfoCompletedEventHandler)handler)(sender, ((GetAreaInfoCompletedEventArgs)(args)));
        }

        /// <summary>
        /// GetPaymentBooksAllCompletedEventHandler is its own delegate type. A
        /// GetPaymentBooksCompletedEventHandler with an identical signature still fails this cast,
        /// because delegate types never convert to one another.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetPaymentBooksAllCompleted(object handler, object sender, object args) {
            ((GetPaymentBooksAllCompletedEventHandler)handler)(sender, ((GetPaymentBooksAllCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The method returns void, so whatever the QueryPasswordChangeCompletedEventHandler
        /// computes is visible only through its side effects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeQueryPasswordChangeCompleted(object handler, object sender, object args) {
            ((QueryPasswordChangeCompletedEventHandler)handler)(sender, ((QueryPasswordChangeCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Nothing here catches exceptions. Anything thrown by the
        /// PaymentPasswordChangeCompletedEventHandler, or by either cast, goes straight to the
        /// caller of this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokePaymentPasswordChangeCompleted(object handler, object sender, object args) {
            ((PaymentPasswordChangeCompletedEventHandler)handler)(sender, ((PaymentPasswordChangeCompletedEventArgs)(args)));
        }

        /// <summary>
        /// NoInlining keeps this a separate frame. A stack trace from a failed cast or a throwing
        /// GetStanumCompletedEventHandler therefore names InvokeGetStanumCompleted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetStanumCompleted(object handler, object sender, object args) {
            ((GetStanumCompletedEventHandler)handler)(sender, ((GetStanumCompletedEventArgs)(args)));
        }

        /// <summary>
        /// This method pairs GetAllPlateInfoCompletedEventHandler only with
        /// GetAllPlateInfoCompletedEventArgs. Args built for the single-plate operation below fail
        /// the cast here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAllPlateInfoCompleted(object handler, object sender, object args) {
            ((GetAllPlateInfoCompletedEventHandler)handler)(sender, ((GetAllPlateInfoCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Mirror of the method above for the single-plate operation. Handing it a
        /// GetAllPlateInfoCompletedEventHandler throws InvalidCastException at the first cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetPlateInfoCompleted(object handler, object sender, object args) {
            ((GetPlateInfoCompletedEventHandler)handler)(sender, ((GetPlateInfoCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Being static, the method needs no ThirdWebservice instance. The sender it forwards to
        /// the PaymentAPeriodCompletedEventHandler need not be one either.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokePaymentAPeriodCompleted(object handler, object sender, object args) {
            ((PaymentAPeriodCompletedEventHandler)handler)(sender, ((PaymentAPeriodCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Since this method is internal, only code in the same assembly can reach it, while the
        /// PaymentBPeriodCompletedEventHandler it calls may belong to any subscriber.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokePaymentBPeriodCompleted(object handler, object sender, object args) {
            ((PaymentBPeriodCompletedEventHandler)handler)(sender, ((PaymentBPeriodCompletedEventArgs)(args)));
        }

        /// <summary>
        /// With a ThirdPayCheckUserIdCompletedEventHandler in handler and a
        /// ThirdPayCheckUserIdCompletedEventArgs in args, both casts succeed and the handler is
        /// called once per subscriber it holds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeThirdPayCheckUserIdCompleted(object handler, object sender, object args) {
            ((ThirdPayCheckUserIdCompletedEventHandler)handler)(sender, ((ThirdPayCheckUserIdCompletedEventArgs)(args)));
        }

        /// <summary>
        /// If handler is null and args is the wrong type, InvalidCastException is raised, not
        /// NullReferenceException, because args is cast before the null delegate is invoked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeThirdPayQRcodePayCompleted(object handler, object sender, object args) {
            ((ThirdPayQRcodePayCompletedEventHandler)handler)(sender, ((ThirdPayQRcodePayCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The args object is handed over by reference, not copied. Whatever the
        /// ThirdPayQueryAccountCompletedEventHandler changes on it is seen by anyone else holding
        /// that object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeThirdPayQueryAccountCompleted(object handler, object sender, object args) {
            ((ThirdPayQueryAccountCompletedEventHandler)handler)(sender, ((ThirdPayQueryAccountCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A handler of the right delegate type whose invocation list holds one target makes
        /// exactly one call. No retry or second attempt follows if it throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeThirdPayCheckAccountCompleted(object handler, object sender, object args) {
            ((ThirdPayCheckAccountCompletedEventHandler)handler)(sender, ((ThirdPayCheckAccountCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The handler receives sender and args in that order, matching the two-parameter
        /// ThirdPayCorrectCompletedEventHandler signature. Swapping them at the call site would
        /// fail the args cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeThirdPayCorrectCompleted(object handler, object sender, object args) {
            ((ThirdPayCorrectCompletedEventHandler)handler)(sender, ((ThirdPayCorrectCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Calling this method twice with the same arguments invokes the
        /// GetSystemParamCompletedEventHandler twice. Nothing here prevents duplicate callbacks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetSystemParamCompleted(object handler, object sender, object args) {
            ((GetSystemParamCompletedEventHandler)handler)(sender, ((GetSystemParamCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The XML-variant delegate is distinct from the plain GetSystemParam one. A
        /// GetSystemParamCompletedEventHandler passed here throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetSystemParamForXmlCompleted(object handler, object sender, object args) {
            ((GetSystemParamForXmlCompletedEventHandler)handler)(sender, ((GetSystemParamForXmlCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Args must be GetSystemParamVersionCompletedEventArgs. Args from GetSystemParam or
        /// GetSystemParamForXml fail the cast, though the three operations share a prefix.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetSystemParamVersionCompleted(object handler, object sender, object args) {
            ((GetSystemParamVersionCompletedEventHandler)handler)(sender, ((GetSystemParamVersionCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A boxed value or string passed as handler fails the first cast. Only a
        /// GetAreaParamCompletedEventHandler delegate, or null, gets past it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAreaParamCompleted(object handler, object sender, object args) {
            ((GetAreaParamCompletedEventHandler)handler)(sender, ((GetAreaParamCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The GetAreaParamForXmlCompletedEventHandler receives sender exactly as passed. If the
        /// caller passes null for sender, the handler sees null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAreaParamForXmlCompleted(object handler, object sender, object args) {
            ((GetAreaParamForXmlCompletedEventHandler)handler)(sender, ((GetAreaParamForXmlCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Mismatching the prefix fails the cast. A GetAccClassVersionCompletedEventArgs passed
        /// where GetAccAreaParamVersionCompletedEventArgs is expected throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccAreaParamVersionCompleted(object handler, object sender, object args) {
            ((GetAccAreaParamVersionCompletedEventHandler)handler)(sender, ((GetAccAreaParamVersionCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A removed subscriber that leaves handler null still lets the args cast run, so the
        /// failure, if any, comes as NullReferenceException at invocation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeUploadAreaCompleted(object handler, object sender, object args) {
            ((UploadAreaCompletedEventHandler)handler)(sender, ((UploadAreaCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Dispatch is chosen by which method the caller picks, not by the runtime types. This
        /// method never inspects args to find a better handler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccClassCompleted(object handler, object sender, object args) {
            ((GetAccClassCompletedEventHandler)handler)(sender, ((GetAccClassCompletedEventArgs)(args)));
        }

        /// <summary>
        /// When both casts succeed, the only work done is the delegate call. Any cost lies in the
        /// GetAccClassForXmlCompletedEventHandler targets themselves.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccClassForXmlCompleted(object handler, object sender, object args) {
            ((GetAccClassForXmlCompletedEventHandler)handler)(sender, ((GetAccClassForXmlCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The GetAccClassVersionCompletedEventHandler may throw. Because the call is the last
        /// statement, nothing in this method is left half done when it does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccClassVersionCompleted(object handler, object sender, object args) {
            ((GetAccClassVersionCompletedEventHandler)handler)(sender, ((GetAccClassVersionCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Args of type UploadAccClassCompletedEventArgs with a matching handler reach the
        /// subscriber. Any other args type fails before the subscriber runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeUploadAccClassCompleted(object handler, object sender, object args) {
            ((UploadAccClassCompletedEventHandler)handler)(sender, ((UploadAccClassCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The department delegates form separate types for the plain, XML and version operations.
        /// This method accepts only GetAccDepartmentCompletedEventHandler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccDepartmentCompleted(object handler, object sender, object args) {
            ((GetAccDepartmentCompletedEventHandler)handler)(sender, ((GetAccDepartmentCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A GetAccDepartmentCompletedEventHandler passed here throws InvalidCastException. The XML
        /// operation needs GetAccDepartmentForXmlCompletedEventHandler specifically.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccDepartmentForXmlCompleted(object handler, object sender, object args) {
            ((GetAccDepartmentForXmlCompletedEventHandler)handler)(sender, ((GetAccDepartmentForXmlCompletedEventArgs)(args)));
        }

        /// <summary>
        /// For a handler list of three GetAccDepartmentVersionCompletedEventHandler targets where
        /// the second throws, the first runs, the exception propagates and the third never runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccDepartmentVersionCompleted(object handler, object sender, object args) {
            ((GetAccDepartmentVersionCompletedEventHandler)handler)(sender, ((GetAccDepartmentVersionCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Both arguments are cast with reference conversions, so no new objects are allocated. The
        /// DeleteAccDepCompletedEventHandler sees the same instances the caller passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeDeleteAccDepCompleted(object handler, object sender, object args) {
            ((DeleteAccDepCompletedEventHandler)handler)(sender, ((DeleteAccDepCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The upload and update department operations use different args types.
        /// UpdateAccDepCompletedEventArgs passed here fails the second cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeUploadAccDepCompleted(object handler, object sender, object args) {
            ((UploadAccDepCompletedEventHandler)handler)(sender, ((UploadAccDepCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A matching UpdateAccDepCompletedEventHandler with matching args is invoked
        /// synchronously. Control returns here only after every subscriber in its list has
        /// finished.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeUpdateAccDepCompleted(object handler, object sender, object args) {
            ((UpdateAccDepCompletedEventHandler)handler)(sender, ((UpdateAccDepCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The parameter-code family has plain, XML and version variants, each with its own
        /// delegate. This one takes GetParmCodeCompletedEventHandler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetParmCodeCompleted(object handler, object sender, object args) {
            ((GetParmCodeCompletedEventHandler)handler)(sender, ((GetParmCodeCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Passing args meant for GetParmCode here fails the second cast. The args must be
        /// GetParmCodeForXmlCompletedEventArgs or derived from it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetParmCodeForXmlCompleted(object handler, object sender, object args) {
            ((GetParmCodeForXmlCompletedEventHandler)handler)(sender, ((GetParmCodeForXmlCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A null handler combined with valid GetParmCodeVersionCompletedEventArgs gets through
        /// both casts, then throws NullReferenceException when invoked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetParmCodeVersionCompleted(object handler, object sender, object args) {
            ((GetParmCodeVersionCompletedEventHandler)handler)(sender, ((GetParmCodeVersionCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Note the spelling difference: this delete operation uses
        /// DeleteParamCodeCompletedEventHandler, not a ParmCode type, so handlers typed for the Get
        /// side cannot be passed here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeDeleteParamCodeCompleted(object handler, object sender, object args) {
            ((DeleteParamCodeCompletedEventHandler)handler)(sender, ((DeleteParamCodeCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A handler of the correct UploadParamCodeCompletedEventHandler type with null args runs
        /// normally and receives null as its args.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeUploadParamCodeCompleted(object handler, object sender, object args) {
            ((UploadParamCodeCompletedEventHandler)handler)(sender, ((UploadParamCodeCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The cast to UpdateParamCodeCompletedEventArgs checks only the type. The contents of the
        /// args are passed on without any validation here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeUpdateParamCodeCompleted(object handler, object sender, object args) {
            ((UpdateParamCodeCompletedEventHandler)handler)(sender, ((UpdateParamCodeCompletedEventArgs)(args)));
        }

        /// <summary>
        /// If the UploadParamTypeCompletedEventHandler unsubscribes itself while it runs, the
        /// current call still completes, because the delegate reference was already taken by the
        /// cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeUploadParamTypeCompleted(object handler, object sender, object args) {
            ((UploadParamTypeCompletedEventHandler)handler)(sender, ((UploadParamTypeCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A GetParamTypeCompletedEventHandler subscriber that throws leaves the exception
        /// unhandled here. The caller decides whether later work continues.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetParamTypeCompleted(object handler, object sender, object args) {
            ((GetParamTypeCompletedEventHandler)handler)(sender, ((GetParamTypeCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The XML variant needs GetParamTypeForXmlCompletedEventHandler. A plain GetParamType
        /// handler of identical shape still fails the delegate cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetParamTypeForXmlCompleted(object handler, object sender, object args) {
            ((GetParamTypeForXmlCompletedEventHandler)handler)(sender, ((GetParamTypeForXmlCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The account-info family splits into plain, XML, version, base and complete variants.
        /// This method takes only GetAccInfoCompletedEventHandler and GetAccInfoCompletedEventArgs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccInfoCompleted(object handler, object sender, object args) {
            ((GetAccInfoCompletedEventHandler)handler)(sender, ((GetAccInfoCompletedEventArgs)(args)));
        }

        /// <summary>
        /// GetAccInfoForXmlCompletedEventArgs is required for the second cast. Args from GetAccInfo
        /// or GetAccInfoVersion throw InvalidCastException here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccInfoForXmlCompleted(object handler, object sender, object args) {
            ((GetAccInfoForXmlCompletedEventHandler)handler)(sender, ((GetAccInfoForXmlCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The single-picture operation is distinct from the plural one below. A
        /// GetAccPicturesCompletedEventHandler passed here fails the first cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccPictureCompleted(object handler, object sender, object args) {
            ((GetAccPictureCompletedEventHandler)handler)(sender, ((GetAccPictureCompletedEventArgs)(args)));
        }

        /// <summary>
        /// This method requires GetAccPicturesCompletedEventHandler. A
        /// GetAccPictureCompletedEventHandler, differing by one letter in its name, is rejected
        /// with InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccPicturesCompleted(object handler, object sender, object args) {
            ((GetAccPicturesCompletedEventHandler)handler)(sender, ((GetAccPicturesCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Sender flows through untouched to the GetAccPictureVersionCompletedEventHandler. The
        /// method neither reads nor checks it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccPictureVersionCompleted(object handler, object sender, object args) {
            ((GetAccPictureVersionCompletedEventHandler)handler)(sender, ((GetAccPictureVersionCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A handler list built by combining two GetBaseAccInfosCompletedEventHandler delegates
        /// calls both, in order, each with the same sender and args.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetBaseAccInfosCompleted(object handler, object sender, object args) {
            ((GetBaseAccInfosCompletedEventHandler)handler)(sender, ((GetBaseAccInfosCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Args must be GetBaseAccInfosForXmlCompletedEventArgs. Passing the plain
        /// GetBaseAccInfosCompletedEventArgs throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetBaseAccInfosForXmlCompleted(object handler, object sender, object args) {
            ((GetBaseAccInfosForXmlCompletedEventHandler)handler)(sender, ((GetBaseAccInfosForXmlCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Complete and base account-info operations use separate delegates.
        /// GetCompleteAccInfosCompletedEventHandler is the only handler type accepted here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetCompleteAccInfosCompleted(object handler, object sender, object args) {
            ((GetCompleteAccInfosCompletedEventHandler)handler)(sender, ((GetCompleteAccInfosCompletedEventArgs)(args)));
        }

        /// <summary>
        /// When handler holds a single GetCompleteAccInfosForXmlCompletedEventHandler, exactly one
        /// call happens. Any exception from it ends this method at once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetCompleteAccInfosForXmlCompleted(object handler, object sender, object args) {
            ((GetCompleteAccInfosForXmlCompletedEventHandler)handler)(sender, ((GetCompleteAccInfosForXmlCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The version variant for account info has its own args type. GetAccInfoCompletedEventArgs
        /// passed here fails the second cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccInfoVersionCompleted(object handler, object sender, object args) {
            ((GetAccInfoVersionCompletedEventHandler)handler)(sender, ((GetAccInfoVersionCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A matching GetBlackListChgCompletedEventHandler runs with sender unchanged. Because the
        /// method is static, no instance field is read or written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetBlackListChgCompleted(object handler, object sender, object args) {
            ((GetBlackListChgCompletedEventHandler)handler)(sender, ((GetBlackListChgCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The XML black-list delegate differs from the plain one. Pairing
        /// GetBlackListChgForXmlCompletedEventHandler with GetBlackListChgCompletedEventArgs throws
        /// at the args cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetBlackListChgForXmlCompleted(object handler, object sender, object args) {
            ((GetBlackListChgForXmlCompletedEventHandler)handler)(sender, ((GetBlackListChgForXmlCompletedEventArgs)(args)));
        }

        /// <summary>
        /// As in every method here, a null handler only fails at the call. This one throws
        /// NullReferenceException after GetBlackListChgVersionCompletedEventArgs has been cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetBlackListChgVersionCompleted(object handler, object sender, object args) {
            ((GetBlackListChgVersionCompletedEventHandler)handler)(sender, ((GetBlackListChgVersionCompletedEventArgs)(args)));
        }

        /// <summary>
        /// An UploadAccInfoCompletedEventHandler is required. An UploadAccPicCompletedEventHandler
        /// passed by mistake fails the first cast with InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeUploadAccInfoCompleted(object handler, object sender, object args) {
            ((UploadAccInfoCompletedEventHandler)handler)(sender, ((UploadAccInfoCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The delete and upload picture operations use distinct args.
        /// DeleteAccPicCompletedEventArgs must accompany the DeleteAccPicCompletedEventHandler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeDeleteAccPicCompleted(object handler, object sender, object args) {
            ((DeleteAccPicCompletedEventHandler)handler)(sender, ((DeleteAccPicCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The UploadAccPicCompletedEventHandler receives the args object itself. Reads and writes
        /// by one subscriber are visible to later subscribers in the same list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeUploadAccPicCompleted(object handler, object sender, object args) {
            ((UploadAccPicCompletedEventHandler)handler)(sender, ((UploadAccPicCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A SignInCompletedEventHandler throwing from its first subscriber keeps the rest of the
        /// list from running. This method adds no isolation between subscribers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeSignInCompleted(object handler, object sender, object args) {
            ((SignInCompletedEventHandler)handler)(sender, ((SignInCompletedEventArgs)(args)));
        }

        /// <summary>
        /// ChangeQueryPassword and QueryPasswordChange are separate operations with separate
        /// delegates. Handlers for one fail the cast in the other's invoker.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeChangeQueryPasswordCompleted(object handler, object sender, object args) {
            ((ChangeQueryPasswordCompletedEventHandler)handler)(sender, ((ChangeQueryPasswordCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Likewise, ChangePayPasswordCompletedEventHandler is not interchangeable with
        /// PaymentPasswordChangeCompletedEventHandler. Only the former is accepted here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeChangePayPasswordCompleted(object handler, object sender, object args) {
            ((ChangePayPasswordCompletedEventHandler)handler)(sender, ((ChangePayPasswordCompletedEventArgs)(args)));
        }

        /// <summary>
        /// If the ReportLossCompletedEventArgs cast fails, the handler is never called. No partial
        /// callback happens on mismatched input.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeReportLossCompleted(object handler, object sender, object args) {
            ((ReportLossCompletedEventHandler)handler)(sender, ((ReportLossCompletedEventArgs)(args)));
        }

        /// <summary>
        /// With matching FreeLossCompletedEventHandler and FreeLossCompletedEventArgs, the handler
        /// runs once per subscriber, on the calling thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeFreeLossCompleted(object handler, object sender, object args) {
            ((FreeLossCompletedEventHandler)handler)(sender, ((FreeLossCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Freeze and UnFreeze use separate types. A FreezeCompletedEventHandler here accepts only
        /// FreezeCompletedEventArgs, not UnFreezeCompletedEventArgs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeFreezeCompleted(object handler, object sender, object args) {
            ((FreezeCompletedEventHandler)handler)(sender, ((FreezeCompletedEventArgs)(args)));
        }

        /// <summary>
        /// An UnFreezeCompletedEventHandler passed to the Freeze invoker above would throw. Here it
        /// is the only delegate type the first cast accepts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeUnFreezeCompleted(object handler, object sender, object args) {
            ((UnFreezeCompletedEventHandler)handler)(sender, ((UnFreezeCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The ChangeMobileNoCompletedEventHandler receives whatever sender was given. That may be
        /// null or an object of any type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeChangeMobileNoCompleted(object handler, object sender, object args) {
            ((ChangeMobileNoCompletedEventHandler)handler)(sender, ((ChangeMobileNoCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A GetAccStatusCompletedEventArgs value that is null is forwarded as null. Any check for
        /// a missing result must happen inside the handler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccStatusCompleted(object handler, object sender, object args) {
            ((GetAccStatusCompletedEventHandler)handler)(sender, ((GetAccStatusCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The pay-password and query-password validation delegates differ. Passing a
        /// ValidateQueryPasswordCompletedEventHandler here throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeValidatePayPasswordCompleted(object handler, object sender, object args) {
            ((ValidatePayPasswordCompletedEventHandler)handler)(sender, ((ValidatePayPasswordCompletedEventArgs)(args)));
        }

        /// <summary>
        /// This invoker takes ValidateQueryPasswordCompletedEventHandler only. The pay-password
        /// args type fails the second cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeValidateQueryPasswordCompleted(object handler, object sender, object args) {
            ((ValidateQueryPasswordCompletedEventHandler)handler)(sender, ((ValidateQueryPasswordCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The method holds no reference to the GetAccBankCardNoCompletedEventHandler after it
        /// returns, so nothing is kept alive by this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccBankCardNoCompleted(object handler, object sender, object args) {
            ((GetAccBankCardNoCompletedEventHandler)handler)(sender, ((GetAccBankCardNoCompletedEventArgs)(args)));
        }

        /// <summary>
        /// An ExchangeAccMonCompletedEventHandler invoked twice receives the same args each time
        /// only if the caller passes the same object again. No caching happens here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeExchangeAccMonCompleted(object handler, object sender, object args) {
            ((ExchangeAccMonCompletedEventHandler)handler)(sender, ((ExchangeAccMonCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Note the capitalisation: GetAccDBMoney differs from GetDbCardMoney at the top. Each has
        /// its own delegate and args types, and mixing them fails a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccDBMoneyCompleted(object handler, object sender, object args) {
            ((GetAccDBMoneyCompletedEventHandler)handler)(sender, ((GetAccDBMoneyCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The All variant has separate types. Passing GetAccDBMoneyCompletedEventArgs here throws
        /// InvalidCastException at the second cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetAccDBMoneyAllCompleted(object handler, object sender, object args) {
            ((GetAccDBMoneyAllCompletedEventHandler)handler)(sender, ((GetAccDBMoneyAllCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The plain Payment operation is distinct from PaymentA, PaymentB and the period variants.
        /// Only PaymentCompletedEventHandler passes the first cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokePaymentCompleted(object handler, object sender, object args) {
            ((PaymentCompletedEventHandler)handler)(sender, ((PaymentCompletedEventArgs)(args)));
        }

        /// <summary>
        /// AntiPaymentCompletedEventArgs is required. Args from AntiPaymentA or AntiPaymentB,
        /// though similarly named, fail the cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeAntiPaymentCompleted(object handler, object sender, object args) {
            ((AntiPaymentCompletedEventHandler)handler)(sender, ((AntiPaymentCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Deposit and DepositA use separate types. A DepositACompletedEventHandler passed here
        /// throws InvalidCastException before args is cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeDepositCompleted(object handler, object sender, object args) {
            ((DepositCompletedEventHandler)handler)(sender, ((DepositCompletedEventArgs)(args)));
        }

        /// <summary>
        /// PaymentACompletedEventHandler differs from PaymentAPeriodCompletedEventHandler. Handlers
        /// for the period operation cannot be passed here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokePaymentACompleted(object handler, object sender, object args) {
            ((PaymentACompletedEventHandler)handler)(sender, ((PaymentACompletedEventArgs)(args)));
        }

        /// <summary>
        /// With a PaymentBCompletedEventHandler and PaymentBCompletedEventArgs, both casts succeed
        /// and every subscriber is called in order with the same two values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokePaymentBCompleted(object handler, object sender, object args) {
            ((PaymentBCompletedEventHandler)handler)(sender, ((PaymentBCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The A and B reversal operations each need their own args. AntiPaymentBCompletedEventArgs
        /// passed here fails the second cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeAntiPaymentACompleted(object handler, object sender, object args) {
            ((AntiPaymentACompletedEventHandler)handler)(sender, ((AntiPaymentACompletedEventArgs)(args)));
        }

        /// <summary>
        /// Only AntiPaymentBCompletedEventHandler is accepted. An AntiPaymentACompletedEventHandler
        /// of the same signature still fails, since delegate types do not convert.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeAntiPaymentBCompleted(object handler, object sender, object args) {
            ((AntiPaymentBCompletedEventHandler)handler)(sender, ((AntiPaymentBCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A null DepositACompletedEventHandler still lets DepositACompletedEventArgs be cast. The
        /// later invocation then throws NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeDepositACompleted(object handler, object sender, object args) {
            ((DepositACompletedEventHandler)handler)(sender, ((DepositACompletedEventArgs)(args)));
        }

        /// <summary>
        /// GetPaymentBooks, GetPaymentBooksAll and GetPaymentBooksForXml are three separate
        /// delegates. This method takes only GetPaymentBooksCompletedEventHandler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetPaymentBooksCompleted(object handler, object sender, object args) {
            ((GetPaymentBooksCompletedEventHandler)handler)(sender, ((GetPaymentBooksCompletedEventArgs)(args)));
        }

        /// <summary>
        /// Args must be GetPaymentBooksForXmlCompletedEventArgs. Those from the plain
        /// GetPaymentBooks operation are rejected with InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetPaymentBooksForXmlCompleted(object handler, object sender, object args) {
            ((GetPaymentBooksForXmlCompletedEventHandler)handler)(sender, ((GetPaymentBooksForXmlCompletedEventArgs)(args)));
        }

        /// <summary>
        /// The GrantSubsidyCompletedEventHandler runs synchronously. Any exception it raises leaves
        /// this method immediately and reaches the caller unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGrantSubsidyCompleted(object handler, object sender, object args) {
            ((GrantSubsidyCompletedEventHandler)handler)(sender, ((GrantSubsidyCompletedEventArgs)(args)));
        }

        /// <summary>
        /// A matching GetErrTxtCompletedEventHandler receives args without inspection. If args is
        /// null the handler gets null, because a null reference always passes a reference cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetErrTxtCompleted(object handler, object sender, object args) {
            ((GetErrTxtCompletedEventHandler)handler)(sender, ((GetErrTxtCompletedEventArgs)(args)));
        }

        /// <summary>
        /// GetQRCode differs from ThirdPayQRcodePay, with different capitalisation and separate
        /// types. Only GetQRCodeCompletedEventHandler with GetQRCodeCompletedEventArgs passes both
        /// casts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeGetQRCodeCompleted(object handler, object sender, object args) {
            ((GetQRCodeCompletedEventHandler)handler)(sender, ((GetQRCodeCompletedEventArgs)(args)));
        }
    }
}

#pragma warning restore 1591

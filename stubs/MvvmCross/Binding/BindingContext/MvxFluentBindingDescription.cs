// Stands in for MvvmCross.Binding.BindingContext.MvxBaseFluentBindingDescription<TTarget>,
// MvxFluentBindingDescription<TTarget> and MvxFluentBindingDescription<TTarget, TSource>: one binding
// described in code (For the target property, To the source path, mode, converter, fallback) and
// applied to the owner's binding context.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MvvmCross.Binding.Bindings;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxBaseFluentBindingDescription<TTarget>
        where TTarget : class
    {
        private readonly IMvxBindingContextOwner _owner;
        private readonly TTarget _target;
        private readonly MvxBindingDescription _description = new MvxBindingDescription();
        private bool _applied;

        protected MvxBaseFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
        }

        protected void SetTargetName(string targetName)
        {
            _description.TargetName = targetName;
        }

        protected void SetSourcePath(string sourcePath)
        {
            _description.SourcePath = sourcePath;
        }

        protected void SetMode(MvxBindingMode mode)
        {
            _description.Mode = mode;
        }

        protected void SetConverter(IMvxValueConverter converter, object converterParameter)
        {
            _description.Converter = converter;
            _description.ConverterParameter = converterParameter;
        }

        protected void SetFallback(object fallbackValue)
        {
            _description.FallbackValue = fallbackValue;
        }

        /// <summary>
        /// Registers the binding once; a second Apply (e.g. the set's) does nothing.
        /// </summary>
        public void Apply()
        {
            if (_applied)
            {
                return;
            }

            // Without For, a view binds its default property; a text view's is Text.
            if (_description.TargetName == null && typeof(TTarget).GetProperty("Text") != null)
            {
                // Unlike MvvmCross, which looks up a default property registered for each view
                // type (such as Click for a button or Checked for a check box), this stub picks
                // Text for any type that has a Text property and throws otherwise.
                _description.TargetName = "Text";
            }

            if (_description.TargetName == null)
            {
                throw new MvxException($"Binding on {typeof(TTarget).Name} names no target property: call For");
            }

            var context = _owner.BindingContext
                          ?? throw new MvxException($"{_owner.GetType().Name} has no binding context");
            context.RegisterBinding(_target, new MvxFullBinding(_target, _description));
            _applied = true;
        }

        /// <summary>
        /// The member path of a lambda: x => x.A.B gives "A.B", x => x gives "".
        /// </summary>
        protected static string PathOf(LambdaExpression expression)
        {
            var names = new List<string>();
            var body = expression.Body;
            while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }

            while (body is MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                body = member.Expression;
            }

            // An indexer step such as x => x.Items[0] ends the chain here, so this stub throws for
            // it, while MvvmCross's property expression parser accepts indexers.
            if (!(body is ParameterExpression))
            {
                throw new ArgumentException($"Binding expression must be a chain of properties: {expression}");
            }

            return string.Join(".", names);
        }
    }

    /// <summary>
    /// A binding whose source type is given at To.
    /// </summary>
    public class MvxFluentBindingDescription<TTarget> : MvxBaseFluentBindingDescription<TTarget>
        where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
            : base(owner, target)
        {
        }

        public MvxFluentBindingDescription<TTarget> For(string targetPropertyName)
        {
            SetTargetName(targetPropertyName);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> For(Expression<Func<TTarget, object>> targetProperty)
        {
            SetTargetName(PathOf(targetProperty));
            return this;
        }

        public MvxFluentBindingDescription<TTarget> To(string sourcePropertyPath)
        {
            SetSourcePath(sourcePropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> To<TSource>(Expression<Func<TSource, object>> sourceProperty)
        {
            SetSourcePath(PathOf(sourceProperty));
            return this;
        }

        public MvxFluentBindingDescription<TTarget> OneWay()
        {
            SetMode(MvxBindingMode.OneWay);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> TwoWay()
        {
            SetMode(MvxBindingMode.TwoWay);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> OneTime()
        {
            SetMode(MvxBindingMode.OneTime);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            SetConverter(converter, converterParameter);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> WithFallback(object fallbackValue)
        {
            SetFallback(fallbackValue);
            return this;
        }
    }

    /// <summary>
    /// A binding of a set, whose source type is the set's.
    /// </summary>
    public class MvxFluentBindingDescription<TTarget, TSource> : MvxBaseFluentBindingDescription<TTarget>
        where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
            : base(owner, target)
        {
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            SetTargetName(targetPropertyName);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            SetTargetName(PathOf(targetProperty));
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            SetSourcePath(sourcePropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            SetSourcePath(PathOf(sourceProperty));
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay()
        {
            SetMode(MvxBindingMode.OneWay);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> TwoWay()
        {
            SetMode(MvxBindingMode.TwoWay);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneTime()
        {
            SetMode(MvxBindingMode.OneTime);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            SetConverter(converter, converterParameter);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithFallback(object fallbackValue)
        {
            SetFallback(fallbackValue);
            return this;
        }
    }
}

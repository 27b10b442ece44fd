<?xml version="1.0"?>
<!-- A slide's text page, slideN-text.html, for the parameter slide: its parts, each picture as its description -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" exclude-result-prefixes="xsi">
	<xsl:include href="Parts.xslt"/>
	<xsl:param name="slide"/>
	<xsl:variable name="images" select="'text'"/>
	<xsl:variable name="notes" select="false()"/>

	<xsl:template match="/">
		<xsl:call-template name="slide-page">
			<xsl:with-param name="slide" select="$slide"/>
			<xsl:with-param name="suffix" select="'-text'"/>
		</xsl:call-template>
	</xsl:template>
</xsl:stylesheet>

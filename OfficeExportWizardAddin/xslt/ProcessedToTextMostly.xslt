<?xml version="1.0"?>
<!-- A slide's page, slideN.html, for the parameter slide: its parts, pictures as img -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" exclude-result-prefixes="xsi">
	<xsl:include href="Parts.xslt"/>
	<xsl:param name="slide"/>
	<xsl:variable name="images" select="'img'"/>
	<xsl:variable name="notes" select="false()"/>

	<xsl:template match="/">
		<xsl:call-template name="slide-page">
			<xsl:with-param name="slide" select="$slide"/>
			<xsl:with-param name="suffix" select="''"/>
		</xsl:call-template>
	</xsl:template>
</xsl:stylesheet>
